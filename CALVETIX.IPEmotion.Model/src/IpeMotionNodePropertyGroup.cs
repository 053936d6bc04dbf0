using System;
using System.Collections.Generic;

namespace CALVETIX.IPEmotion.Model
{
    /// <summary>
    /// Gruppe der Property im Knoten
    /// </summary>
    public class IpeMotionNodePropertyGroup
    {
        private readonly List<IpeMotionNodeProperty> nodeList;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="caption">Anzeigender Text der Gruppe</param>
        /// <param name="description">Beschreibung der Gruppe im Knotenkontext.</param>
        public IpeMotionNodePropertyGroup(string caption, string description)
        {
            Caption = caption;
            Description = description;
            // Created once. NodeList returns this same instance, so changes made through it show
            // up in the group.
            nodeList = new List<IpeMotionNodeProperty>();
        }

        /// <summary>
        /// Angezeigter Text der Gruppe
        /// </summary>
        public String Caption
        {
            get; set;
        }

        /// <summary>
        /// Beschreibung der Gruppe im Knotenkontext.
        /// </summary>
        public String Description
        {
            get; set;
        }

        /// <summary>
        /// Adds a Property to the group.
        /// </summary>
        /// <param name="node">A Property of the node.</param>
        public void AddNode(IpeMotionNodeProperty node)
        {
            // Duplicates and null are added as given.
            nodeList.Add(node);
        }

        /// <summary>
        /// Property List of the Group
        /// </summary>
        public List<IpeMotionNodeProperty> NodeList
        {
            get
            {
                return nodeList;
            }
        }
    }
}
