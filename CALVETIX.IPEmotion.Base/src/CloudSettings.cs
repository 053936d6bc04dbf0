using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Base
{
  /// <summary>
  /// @class CloudSettings
  /// @details Als Erweiterung wurde das Speichern der <see cref="CloudSettings"/> in die Kofigurationsdatei vorgenommen.
  /// </summary>
  public class CloudSettings : IDisposable
  {
    #region settings

    public const string NODE_CLOUD = "cloudSettings";
    public const string NODE_NET_DRIVES = "netDrives";
    public const string NODE_NET_DRIVE = "netDrive";
    public const string NODE_NAME = "name";
    public const string NODE_ACTIVE = "active";
    public const string NODE_NETWORK_LINK = "netLink";
    public const string NODE_USER_ID = "user";
    public const string NODE_PASSWORD = "password";
    public const string NODE_DRIVE = "driveLetter";

    private const int Version = 1;

    #endregion

    #region constructors

    /// <summary>
    /// Erzeugt es ein neues Objekt.
    /// </summary>
    public CloudSettings()
    {
    }

    /// <summary>
    /// Kopiert die Informationen aus einem bestehenden Objekt.
    /// </summary>
    /// <param name="source">Quell - Objekt.</param>
    public CloudSettings( CloudSettings source )
    {
      // copy the drive collection
      foreach( NetDrive ndv in source.NetDrives )
      {
        // Each drive is copied, so changes to this object never touch the drives of the source.
        NetDrive ndvCopy = new NetDrive( ndv );
        netDrives.Add( ndvCopy );
      }
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gibt den aktuellen Netzwerk - Laufwerke zurück
    /// </summary>
    public List<NetDrive> NetDrives
    {
      get
      {
        return this.netDrives;
      }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Übernimmt die Informationen aus einem bestehenden Objekt.
    /// </summary>
    /// <param name="source">Quell - Objekt.</param>
    public void Assign( CloudSettings source )
    {
      // Drives already mapped are disconnected synchronously before the list is replaced, so no
      // mapping outlives the entry that made it.
      this.Disconnect( true );

      this.netDrives.Clear();

      // copy the drive collection
      foreach( NetDrive ndv in source.NetDrives )
      {
        NetDrive ndvCopy = new NetDrive( ndv );
        this.netDrives.Add( ndvCopy );
      }
    }

    /// <summary>
    /// Speichert alle Einstellungen in die Konfigurationsdatei.
    /// </summary>
    public void Save()
    {
      // Die Daten werden in die Application-Data Konfigurationsdatei gespeichert.
      string settingsName = ApplicationSettings.ApplicationDataPath + "CloudSettings.xml";
      CommonSettings cs = new CommonSettings();

      // Wurzelknoten anlegen
      XmlNode groupNode = cs.MakeGroupNode( null, NODE_CLOUD );

      // Sind überhaupt einträge in der Collection vorhanden?
      if( this.netDrives.Count > 0 )
      {
        // dann erzeuge ein Gruppen - Knoten für alle
        XmlDocument doc = groupNode.OwnerDocument;
        // The netDrives group node is written only when at least one drive exists; Load treats a
        // missing group as an empty list.
        XmlNode drivesGroupNode = groupNode.AppendChild( doc.CreateNode( XmlNodeType.Element, NODE_NET_DRIVES, string.Empty ) );

        // laufe über alle Einträge
        foreach( NetDrive nd in this.netDrives )
        {
          // Erzeuge einzelnen Knoten
          XmlNode netDriveNode = drivesGroupNode.AppendChild( doc.CreateNode( XmlNodeType.Element, NODE_NET_DRIVE, string.Empty ) );

          // ändere den Anzeige - Namen
          XmlNode attrNode = netDriveNode.AppendChild( doc.CreateNode( XmlNodeType.Element, NODE_NAME, string.Empty ) );
          attrNode.InnerText = nd.DisplayName;

          // ändere den Aktivierungs - Status?
          attrNode = netDriveNode.AppendChild( doc.CreateNode( XmlNodeType.Element, NODE_ACTIVE, string.Empty ) );
          attrNode.InnerText = nd.IsActive.ToString( CultureInfo.InvariantCulture );

          // ändere den Netzwerk - Pfad
          attrNode = netDriveNode.AppendChild( doc.CreateNode( XmlNodeType.Element, NODE_NETWORK_LINK, string.Empty ) );
          attrNode.InnerText = nd.NetworkLink.ToString( CultureInfo.InvariantCulture );

          // ändere die Benutzer - Kennung
          attrNode = netDriveNode.AppendChild( doc.CreateNode( XmlNodeType.Element, NODE_USER_ID, string.Empty ) );
          attrNode.InnerText = nd.UserId.ToString( CultureInfo.InvariantCulture );

          // es wird ein verschlüsseltes Passwort gespeichert.
          attrNode = netDriveNode.AppendChild( doc.CreateNode( XmlNodeType.Element, NODE_PASSWORD, string.Empty ) );
          try
          {
            // Only the encrypted form is written. If encryption throws, the password element stays
            // empty and saving goes on for the other drives.
            attrNode.InnerText = NetDrive.Encrypt( nd.Password ).ToString( CultureInfo.InvariantCulture );
          }
          catch( Exception ex )
          {
            // The trace text names Load although this is the save path; search logs for both when
            // tracing save errors.
            IpeTrace.Trace( IpeTrace.Severity.Normal,
                            IpeTrace.Filter.Base,
                            "CloudSettings.Load(): Drive:({0}):  Exception beim Verschlüsseln des Passworts aufgetreten: {1}",
                            nd.DisplayName, ex.ToString() );
            string errorText = string.Format( Properties.Resources.NETDRIVE_FAILED_PASSWORD_ENCRYPTION, nd.DisplayName );
            LogMessageHandler.AddMessage( DateTime.Now, MessageType.Error, errorText, Properties.Resources.MessageSourceIPEcloud );
          }

          // ändere den mit Anmelden zugewiesenen Laufwerksbuchstaben?
          if( !string.IsNullOrEmpty( nd.MappedDrive ) )
          {
            // The drive letter element is written only when a letter is mapped, and Load reads it
            // only if it is present.
            attrNode = netDriveNode.AppendChild( doc.CreateNode( XmlNodeType.Element, NODE_DRIVE, string.Empty ) );
            attrNode.InnerText = nd.MappedDrive.ToString( CultureInfo.InvariantCulture );
          }
        }
      }

      // The whole file is rewritten from this collection, so drives removed from the list
      // disappear from the file.
      cs.Save( settingsName, Version );
    }

    /// <summary>
    /// Läd die Einstellungen aus der Konfigurationsdatei aus der Datei,
    /// steht die Datei nicht zu verfügungen, so wird der Einstellungsteil für NetDrives übergangen.
    /// </summary>
    public void Load()
    {
      // lese Konfigurationsdateien ein
      string settingsName = ApplicationSettings.ApplicationDataPath + "CloudSettings.xml";
      CommonSettings cs = new CommonSettings();

      // Cloud Collection löschen
      this.netDrives.Clear();

      // Prüfen, ob die Datei ein- zulesen ist
      if( !File.Exists( settingsName ) )
        return;

      try
      {
        // Datei laden
        cs.Load( settingsName );

        // Basis - Objekt ermitteln
        XmlNode groupNode = cs.GetGroupNode( NODE_CLOUD );
        if( groupNode == null )
          return;

        // Netzwerk - Laufwerke
        XmlNode netDrivesNode = groupNode.SelectSingleNode( NODE_NET_DRIVES );
        if( netDrivesNode == null )
          return;

        // einzelne Netzwerk - Laufwerke
        XmlNodeList netDriveNodes = netDrivesNode.SelectNodes( NODE_NET_DRIVE );
        if( netDriveNodes == null )
          return;

        foreach( XmlNode netDriveNode in netDriveNodes )
        {
          NetDrive nd = new NetDrive();
          XmlNode singleNode;

          singleNode = netDriveNode.SelectSingleNode( NODE_NAME );
          if( singleNode != null )
            nd.DisplayName = singleNode.InnerText;

          singleNode = netDriveNode.SelectSingleNode( NODE_ACTIVE );
          // Convert.ToBoolean accepts only "True" or "False" in any case; other text throws and
          // stops the load of the remaining drives, with the ones already read kept.
          if( singleNode != null )
            nd.IsActive = Convert.ToBoolean( singleNode.InnerText );

          singleNode = netDriveNode.SelectSingleNode( NODE_NETWORK_LINK );
          if( singleNode != null )
            nd.NetworkLink = singleNode.InnerText;

          singleNode = netDriveNode.SelectSingleNode( NODE_USER_ID );
          if( singleNode != null )
            nd.UserId = singleNode.InnerText;

          singleNode = netDriveNode.SelectSingleNode( NODE_PASSWORD );
          if( singleNode != null )
          {
            try
            {
              // A password that cannot be decrypted is logged and left at its default, but the
              // drive is still added.
              nd.Password = NetDrive.Decrypt( singleNode.InnerText );
            }
            catch( Exception ex )
            {
              IpeTrace.Trace( IpeTrace.Severity.Normal,
                              IpeTrace.Filter.Base,
                              "CloudSettings.Load(): Drive:({0}):  Exception beim Entschlüsseln des Passworts aufgetreten: {1}",
                              nd.DisplayName, ex.ToString() );
              string errorText = string.Format( Properties.Resources.NETDRIVE_FAILED_PASSWORD_DECRYPTION, nd.DisplayName );
              LogMessageHandler.AddMessage( DateTime.Now, MessageType.Error, errorText, Properties.Resources.MessageSourceIPEcloud );
            }
          }

          singleNode = netDriveNode.SelectSingleNode( NODE_DRIVE );
          if( singleNode != null )
          {
            // vormals verwendeter Laufwerksbuchstabe
            nd.MappedDrive = singleNode.InnerText;
          }

          // dem Container anhängen
          this.netDrives.Add( nd );
        }
      }
      catch( Exception ex )
      {
        IpeTrace.Trace( IpeTrace.Severity.Normal,
                        IpeTrace.Filter.Base,
                        "CloudSettings.Load(): Exception beim Einlesen der CloudSettings.xml aufgetreten: {0}",
                        ex.ToString() );
        LogMessageHandler.AddMessage( DateTime.Now, MessageType.Error, Properties.Resources.NETDRIVE_LOAD_SETTINGS_EXCEPTION, Properties.Resources.MessageSourceIPEcloud );
      }
    }

    /// <summary>
    /// Verbindet die konfigurierte Netzwerk - Laufwerke zu den zugehörigen Netzlaufwerken,
    /// wenn die Verbindung getrennt ist. Unterscheidet zwischen Async und Sync Verhalten.
    /// </summary>
    public void Connect( bool synchron )
    {
      // Connect is requested for every drive in the list; the sync flag only chooses between the
      // blocking and the queued call.
      foreach( NetDrive netDrive in this.netDrives )
      {
        if( synchron )
          netDrive.Connect();
        else
          netDrive.RequestConnect();
      }
    }

    /// <summary>
    /// Trennt die konfigurierte Netzwerk - Laufwerke zu den zugehörigen Netzlaufwerken,
    /// wenn sie mit einem Laufwerksbuchstaben verbunden sind. Unterscheidet zwischen Async und Sync Verhalten.
    /// </summary>
    public void Disconnect( bool synchron )
    {
      foreach( NetDrive netDrive in this.netDrives )
      {
        if( synchron )
          netDrive.Disconnect();
        else
          netDrive.RequestDisconnect();
      }
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// This code added to correctly implement the disposable pattern.
    /// </summary>
    public void Dispose()
    {
      if( !disposed )
      {
        // auftrennen der angemeldeten Laufwerke
        // hier darf es kein Join benutzt werden, da die Verzeichnisanzeige alle Laufwerke
        // berücksichtigt, und dann auf den Disconnect warten muß. Kommt noch einmal der
        // selbe Eintrag, werden für das selbe Laufwerk sehr schnell mehrere Befehle ausgelöst,
        // was zum schwer nachvollziebaren Fehlern kommt.
        this.Disconnect( false );

        // Make sure Dispose does not get called again.
        disposed = true;
      }
    }

    #endregion

    #region Private Members

    private bool disposed = false;
    private List<NetDrive> netDrives = new List<NetDrive>();

    #endregion
  }
}
