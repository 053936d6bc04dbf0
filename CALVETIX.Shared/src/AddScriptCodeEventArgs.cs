namespace CALVETIX.Shared
{
    /// <summary>
    /// The script code added to the recording.
    /// </summary>
    public class AddScriptCodeEventArgs : System.EventArgs
    {
        public AddScriptCodeEventArgs(string scriptCode)
        {
            ScriptCode = scriptCode;
        }

        public string ScriptCode { get; private set; }
    }

    /// <summary>
    /// This is the event handler framework type for allowing classes to
    /// add script code.
    /// </summary>
    public delegate void AddScriptCodeEventHandler(
        object sender,
        AddScriptCodeEventArgs e
        );


    // ##################################################################################
} //.. End Of Namespace
