namespace CALVETIX.Shared
{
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
