using System;
using System.ComponentModel;
using Alrivel.Menhir.Binding;
using Xunit;

namespace Menhir.Tests
{
    public class BindingTests
    {
        private class Model : INotifyPropertyChanged
        {
            private string _name;
            public event PropertyChangedEventHandler PropertyChanged;

            public string Name
            {
                get { return _name; }
                set { _name = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Name))); }
            }
        }

        // Tells its change the way a control does, by an event named after the property.
        public class View
        {
            private string _text;
            public event EventHandler TextChanged;

            public string Text
            {
                get { return _text; }
                set { _text = value; TextChanged?.Invoke(this, EventArgs.Empty); }
            }
        }

        private class Resource : IDisposable
        {
            private bool _disposed;

            public string Name
            {
                get { if (_disposed) throw new ObjectDisposedException(nameof(Resource)); return "Anna"; }
            }

            public void Dispose() { _disposed = true; }
        }

        [Fact]
        public void AgentCarriesChangesBothWaysAndOnlyIntoTheModelForModelOnly()
        {
            var model = new Model { Name = "Anna" };
            var other = new Model { Name = "Eva" };
            var view = new View();
            var modelOnlyView = new View();
            using (var agent = new BindingAgent())
            {
                agent.Add(model, "Name", view, "Text");
                agent.Add(other, "Name", modelOnlyView, "Text", BindingWay.ModelOnly);
                Assert.Equal("Anna", view.Text);
                Assert.Equal("Eva", modelOnlyView.Text);

                view.Text = "Beat";
                Assert.Equal("Beat", model.Name);
                model.Name = "Dora";
                Assert.Equal("Dora", view.Text);

                modelOnlyView.Text = "Chris";
                Assert.Equal("Chris", other.Name);
                other.Name = "Fritz";
                Assert.Equal("Chris", modelOnlyView.Text);
            }
        }

        [Fact]
        public void AgentDropsTheBindingOfADisposedSourceOnChange()
        {
            var resource = new Resource();
            var view = new View();
            using (var agent = new BindingAgent())
            {
                agent.Add(resource, "Name", view, "Text");
                Assert.Equal("Anna", view.Text);

                resource.Dispose();
                agent.Changed(resource, "Name");
                Assert.False(agent.Contains(resource, "Name", view, "Text"));
            }
        }
    }
}
