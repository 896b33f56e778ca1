/*
 * Exposes the UserspaceId, TresorId, Id and Id2 values that an implementing object carries.
 */
using Zenlavo.AsyncCore.ProtoWrappers;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public interface IIdWrapper
    {
        UserspaceId UserspaceId { get; }

        TresorId TresorId { get; }

        Id Id { get; }

        Id2 Id2 { get; }
    }
}
