/*
 * Carries one trace message to event subscribers. The sender, kind and text are set once in the
 * constructor and are read-only outside the class.
 */
using System;

namespace Ralnevio.Interfaces.TracerInterfaces
{
    public class TracerEventArgs : EventArgs
    {
        public TracerEventArgs(object sender, TracerEventKind kind, string message)
        {
            Sender = sender;
            Kind = kind;
            Message = message;
        }

        public object Sender { get; private set; }
        public TracerEventKind Kind { get; private set; }
        public string Message { get; private set; }
        public object Tag { get; private set; }
    }
}
