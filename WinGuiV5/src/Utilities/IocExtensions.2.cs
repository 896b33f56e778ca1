/*
 * Adds container helpers. GetNewInstance resolves under a fresh GUID key without caching, so each
 * call gets a new object. GetInstance can first dispose and unregister the cached instance, or
 * return null when none has been created yet.
 */
using System;
using GalaSoft.MvvmLight.Ioc;

namespace WinGuiV5.Utilities
{
    public static class IocExtensions
    {
        public static T GetNewInstance<T>(this SimpleIoc @this)
        {
            return @this.GetInstanceWithoutCaching<T>(System.Guid.NewGuid().ToString());
        }

        public static TClass GetInstance<TClass>(this SimpleIoc @this,
            bool clearPrevious = false,
            bool onlyIfExists = false)
            where TClass : class
        {
            if (clearPrevious)
                @this.ClearInstance<TClass>();

            if (onlyIfExists && !@this.ContainsCreated<TClass>())
                return null;

            return @this.GetInstance<TClass>();
        }

        public static void ClearInstance<TClass>(this SimpleIoc @this)
            where TClass : class
        {
            // Only an already created instance is touched; a type that is merely registered is
            // left alone, so no instance is built just to be cleared.
            if (!@this.ContainsCreated<TClass>())
                return;

            var oldInstance = @this.GetInstance<TClass>();

            // Unregistering a MVM is not enough to dispose its OsManager resources.
            // Dispose the MVM instance here, so that its OsManager resources can be freed.
            if (oldInstance is IDisposable disposableOldInstance)
            {
                disposableOldInstance.Dispose();
            }

            @this.Unregister<TClass>(oldInstance);
        }
    }
}
