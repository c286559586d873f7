/*
 * Exposes one read-only DateTime, DbDateTime, with no setter.
 */
using System;

namespace Ralnevio.Interfaces.DbInterfaces
{
    public interface IDbTimeSynchronizer
    {
        DateTime DbDateTime { get; }
    }
}
