namespace Melmerix.CmdEasy.WinForms.ViewModel
{
    public delegate void SkinChangeHandler(object sender, SkinChangeEventArgs args);

    /// <summary>
    /// Colours of a skin as HTML colour strings; an empty one leaves that colour as it is.
    /// </summary>
    public class SkinChangeEventArgs : EventArgs
    {
        public SkinChangeEventArgs(string backColor, string foreColor, string lightBackColor)
        {
            BackColor = backColor;
            ForeColor = foreColor;
            LightBackColor = lightBackColor;
        }

        public string BackColor { get; private set; }

        public string ForeColor { get; private set; }

        public string LightBackColor { get; private set; }
    }
}
