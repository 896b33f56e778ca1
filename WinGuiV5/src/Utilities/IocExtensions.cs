/*
 * Extends MvvmLight's SimpleIoc to create uncached instances, to create the first instance on the
 * GUI thread, and to drop a registered instance after disposing it.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using WinGuiV5.Model;
using WinGuiV5.Services;

namespace WinGuiV5.Utilities
{
    public static class IocExtensions
    {
        public static T GetNewInstance<T>(this SimpleIoc @this)
        {
            // The fresh Guid key never matches an existing cached instance, and
            // GetInstanceWithoutCaching does not store the result, so every call builds a new
            // object.
            return @this.GetInstanceWithoutCaching<T>(Guid.NewGuid().ToString());
        }

        /// <summary>
        /// Only the first creation is marshalled to the GUI thread. Once an instance exists, it is
        /// fetched on the caller's thread.
        /// </summary>
        public static T GetInstanceOnGui<T>(this SimpleIoc @this)
            => !@this.ContainsCreated<T>()
                ? DispatcherExtensions.RunOnGui(new Func<T>(@this.GetInstance<T>))
                : @this.GetInstance<T>();

        public static TClass GetInstance<TClass>(this SimpleIoc @this, bool clearPrevious = false, bool onlyIfExists = false) where TClass : class
        {
            if (clearPrevious)
            {
                ClearInstance<TClass>(@this);
            }

            // With onlyIfExists set and nothing created yet, null is returned instead of creating
            // an instance.
            return !onlyIfExists || @this.ContainsCreated<TClass>() ? @this.GetInstance<TClass>() : default;
        }

        public static void ClearInstance<TClass>(this SimpleIoc @this) where TClass : class
        {
            if (!@this.ContainsCreated<TClass>())
            {
                return;
            }

            var inst = @this.GetInstance<TClass>();
            // The instance is disposed before it is unregistered, so anyone else still holding the
            // same instance holds a disposed object.
            if (inst is IDisposable disposableInst)
            {
                disposableInst.Dispose();
            }
            @this.Unregister<TClass>(inst);
        }

        public static Lazy<T> GetLazyNewInstance<T>(this SimpleIoc @this)
        {
            return new Lazy<T>(@this.GetNewInstance<T>);
        }
    }
}
