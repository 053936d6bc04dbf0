using System;
namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Dieses Interface muss von allen Klassen implementiert werden, die innerhalb der CalveTixControls verwendet 
    /// werden sollen.
    /// </summary>
    public interface IPoolObject
    {
        /// <summary>
        /// Der Name wird in der Auflistung der Einträge angezeigt. Er dient auch als Eindeutiger Schlüssel des Eintrages.
        /// Sollte Name dann geändert werden muß ein Trigger gesendet werden, so dass in Derivaten der Schlüssel 
        /// aktualisiert werden kann.
        /// </summary>
        String Name { get; }

        /// <summary>
        /// Die Beschreibung wird in der rechten Liste angezeigt und kann ähnlich lang wie der Inhaltstext ausfallen, da diese
        /// in einem 3.Editor dargestellt wird dessen Höhe einstellbar ist.
        /// </summary>
        String Description { get; }

        /// <summary>
        /// Der Inhaltstet wird im unteres Fenster angezeigt.
        /// </summary>
        String Content { get; }
    }
}
