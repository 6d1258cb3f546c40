using System.ComponentModel;

namespace Alrivel.Menhir.Binding
{
    /// <summary>
    /// An object that tells a binding about the change of any of its bound properties.
    /// </summary>
    public interface IBindingPropertyChanged
    {
        event PropertyChangedEventHandler PropertyChanged;
    }
}
