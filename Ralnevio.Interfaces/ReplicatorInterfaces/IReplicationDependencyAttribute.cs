/*
 * Exposes an array of dependency types and one required class type, both read-only.
 */
using System;

namespace Ralnevio.Interfaces.ReplicatorInterfaces
{
    public interface IReplicationDependencyAttribute
    {
        Type[] DependsOnTypes { get; }
        Type RequiredToBeTransferredClass { get; }
    }
}
