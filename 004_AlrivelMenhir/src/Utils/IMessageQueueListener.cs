namespace Alrivel.Menhir.Utils
{
    /// <summary>
    /// Receives the messages an AsyncMessageQueue sends.
    /// </summary>
    public interface IMessageQueueListener<T>
    {
        void ProcessMessage(object sender, T message);
    }
}
