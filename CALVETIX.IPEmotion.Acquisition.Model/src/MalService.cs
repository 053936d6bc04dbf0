using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Import.Interfaces;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Repräsentiert einen von der Software aufgerufenen MAL-Service, wie z.B. HVDAQ oder Imagebox.
    /// </summary>
    public class MalService : MalNode
    {
        /// <summary>
        /// Mögliche Befehle
        /// </summary>
        static Dictionary<string, string> commands;

        /// <summary>
        /// Bestimmt ob die Befehlsliste bereits initialisiert ist.
        /// </summary>
        static bool commandListInited = false;

        /// <summary>
        /// Erzeugt eine neue Instanz.
        /// </summary>
        public MalService()
            : base()
        {
        }

        /// <summary>
        /// Erzeugt eine neue Instanz.
        /// </summary>
        /// <param name="idServer">Server, der die IDs generiert.</param>
        public MalService(IDServer idServer)
            : base(idServer)
        {
        }

        /// <summary>
        /// Gibt den Typ des Knotens an.
        /// </summary>
        public override AcquisitionNodeType AcquisitionNodeType
        {
            get
            {
                return AcquisitionNodeType.NODE_TYPE_MAL_SERVICE;
            }
        }

        /// <summary>
        /// Initialisiert die Knoten-ID.
        /// </summary>
        /// <param name="idServer">Server, der die ID generiert.</param>
        public override void InitId(IDServer idServer)
        {
            base.InitId(idServer);
            // A service inside a system registers itself with that system when it receives its id;
            // without a parent system nothing is registered.
            var system = GetParentSystem();
            if(system != null)
            {
                system.AddAutoService(this);
            }
        }

        /// <summary>
        /// Gibt an, ob der Knoten einen Kanal einer Messkampagne, eines Signalmodells oder einer Nachverarbeitung nach Messende verknüpfen kann.
        /// </summary>
        /// <returns><c>true</c>, wenn der Knoten einen Kanallänk aufnehmen kann.</returns>
        public override bool IsChannelLinkContainer()
        {
            return true;
        }

        /// <summary>
        /// Gibt an, wie der Knoten im Hierarchieteil von "SimpleModeSetupTabsControl" gezeigt wird 
        /// </summary>
        /// <returns>Objekttyp des Knotens im Setup-Baum</returns>
        public override int ShownInSetupTree()
        {
            return (int)SimpleModeSetupTreeObjectType.MalService;
        }

        /// <summary>
        /// Pfad zur Quelle des Knotens.
        /// </summary>
        public override string Source
        {
            get
            {
                string source = Name;

                // The path runs from this service upward with "/" separators and stops after the
                // enclosing MalConfiguration, which is included; without one it continues to the
                // root.
                for(AcquisitionNode node = Parent as AcquisitionNode; node != null; node = (AcquisitionNode)node.Parent)
                {
                    source += @"/";
                    source += node.Name;

                    if(node is MalConfiguration)
                    {
                        break;
                    }
                }

                return source;
            }
        }

        /// <summary>
        /// Führt (bei Bedarf) die Verwaltungsaufgaben der automatischen Bibliothek aus.
        /// </summary>
        public virtual void DoAutoAdministration()
        {
        }

        /// <summary>
        /// Ruft die assoziierten Script-Befehle ab.
        /// </summary>
        /// <value>Script-Befehle</value>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The command table is built once per type from the base entries and shared by all
                // instances; this type adds no commands of its own.
                if(!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commandListInited = true;
                }

                return commands;
            }
        }

        /// <summary>
        /// Gib die Hierarchie bis zu diesem Objekt a
        /// </summary>
        /// <returns>Hierarchie</returns>
        public override string HierarchieToScriptCode()
        {
            return base.HierarchieToScriptCode();
        }

        /// <summary>
        /// Konvertiert dem Script-Befehl zu VB-Script Code.
        /// </summary>
        /// <param name="command">Script-Befehl</param>
        /// <param name="hier">Hierarchie</param>
        /// <returns>VB-Script-Code</returns>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return base.CommandToVBScriptCode(command, parameter, hier);
        }
    }
}
