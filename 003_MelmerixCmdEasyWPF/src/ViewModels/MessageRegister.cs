namespace Melmerix.CmdEasy.WPF.ViewModels
{
    /// <summary>
    /// Holds no members, so creating it registers nothing.
    /// </summary>
    public  class MessageRegister
    {

    }
}
