/*
 * Declares a tracing service that takes messages through three Trace overloads. They build from
 * sender and text up to a kind and an extra tag. It also has one event per category, and
 * subscribers attach TracerEventHandler callbacks to these.
 */
namespace Ralnevio.Interfaces.TracerInterfaces
{
    public delegate void TracerEventHandler(object sender, TracerEventArgs e);

    // for kind of messages passed in Trace method
    public enum TracerEventKind
    {
        /// <summary>
        /// None is first, so it is the default TracerEventKind value.
        /// </summary>
        None, Info, Warning, Error, Journal, 
        Tracking, Notify, Debug
    }

    // Трассировочный сервис (ITracerService)
    public interface ITracerService
    {
        void Trace(object sender, string message);
        void Trace(object sender, TracerEventKind kind, string message);
        void Trace(object sender, TracerEventKind kind, string message, object tag);

        event TracerEventHandler InfoEvent;
        event TracerEventHandler WarningEvent;
        event TracerEventHandler ErrorEvent;
        event TracerEventHandler JournalEvent;
        event TracerEventHandler UserEvent;
        event TracerEventHandler TrackingEvent;
        event TracerEventHandler NotifyEvent;
    }
}
