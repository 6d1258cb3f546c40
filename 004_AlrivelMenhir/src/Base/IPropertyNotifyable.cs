namespace Alrivel.Menhir.Base
{
    /// <summary>
    /// Raised before a property changes; setting Cancel keeps the old value.
    /// </summary>
    public delegate void PropertyNotifyEventHandler(object sender, PropertyNotifyCancelEventArgs e);

    /// <summary>
    /// An object that announces the change of a property before it takes place.
    /// </summary>
    public interface IPropertyNotifyable
    {
        event PropertyNotifyEventHandler PropertyNotify;
    }
}
