/*
 * Pairs a display name with a separate data string, for list entries whose shown text differs from
 * the value they carry.
 */
namespace CALVETIX.IPEmotion.DataIO
{
    public class ListBoxItem
    {
        private string name = string.Empty;
        private string data = string.Empty;

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        public string Data
        {
            get
            {
                return this.data;
            }
            set
            {
                this.data = value;
            }
        }

        /// <summary>
        /// Returns Name, so a list that shows items through ToString displays the name while Data
        /// stays out of view.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }
}
