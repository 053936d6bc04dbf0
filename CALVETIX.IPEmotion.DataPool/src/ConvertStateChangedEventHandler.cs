namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// handles if the converting of the wav format works
    /// <param name="sender"></param>
    /// <param name="e"></param>
    /// </summary>
    public delegate void ConvertStateChangedEventHandler(object sender, ConvertStateChangedEventArgs e);
}
