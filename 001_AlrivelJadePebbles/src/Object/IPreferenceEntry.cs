/*
 * Contracts for a preference page, each with a title, order key, active flag, save and reject.
 * IPreferenceEntry exposes a Windows Forms control and an image, and NavigationNode.Entry holds
 * one. IPreferenceEntryUi offers a WPF visual, adds Activate, and extends IValidationable.
 */
using System.Windows;
using System.Windows.Forms;
using Alrivel.Menhir.Base;

namespace Alrivel.Jade.Pebbles.Object {
    public interface IPreferenceEntryUi : IValidationable {
        string Title { get; }
        System.Windows.Media.Visual ContentUi { get; }
        string OrderKey { get; }

        bool IsActive { get; }
        bool CanSave { get; }

        void Activate();
        void Save();
        void Reject();
    }

    public interface IPreferenceEntry {
        string Title { get; }
        string Text { get; }
        bool IsActive { get; }
        string ImageKey { get; }
        System.Drawing.Image Image { get; }
        Control Control { get; }
        string OrderKey { get; }

        bool CanSave { get; }

        void Save();
        void Reject();
    }
}
