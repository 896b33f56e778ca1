/*
 * A user entry keyed by email, where FullName falls back to the email while no name is set.
 * Equality and the hash code use only Email, so two entries with the same email but different
 * names or IsGeneric flags count as duplicates in sets and dictionaries.
 */
using System;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel;

internal class FilteringUser(string email, string? fullUserName = default)
{
    private string? fullName = fullUserName;

    public string Email { get; set; } = email;

    public string? FullName
    {
        get => fullName ?? Email;
        set => fullName = value;
    }

    public bool IsGeneric { get; set; }

    protected bool Equals(FilteringUser other)
    {
        return string.Equals(Email, other.Email);
    }

    public override bool Equals(object? obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != this.GetType()) return false;
        return Equals((FilteringUser)obj);
    }

    public override int GetHashCode()
    {
        return Email?.GetHashCode() ?? 0;
    }
}
