using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Collections.Generic;
using WinGuiV5.Services;
using WinGuiV5.Model;
using WinGuiV5.Utilities;
using System.Windows.Controls;
using System.Windows.Shell;
using Newtonsoft.Json;
using System.Windows.Controls.Primitives;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection.Emit;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Base of the view models: MvvmLight's ViewModelBase (Set, MessengerInstance, Cleanup) plus
    /// NotifyPropertyChanged by name or by expression, SetField, the navigation hooks (VMBase) and the
    /// accessibility texts the dialog host reads.
    /// </summary>
    public abstract class ViewModelBase : VMBase, IPublicNotifyPropertyChanged
    {
        public static Task CompletedTask => Task.CompletedTask;

        private static int _lastVmId;

        /// <summary>
        /// Unique per view model instance (1, 2, ...), so a caller can close the dialog of exactly
        /// this view model (IDialogService.CloseLastDialog vmId).
        /// </summary>
        public uint VmId { get; } = (uint)System.Threading.Interlocked.Increment(ref _lastVmId);

        public void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            RaisePropertyChanged(propertyName);
        }

        public void NotifyPropertyChanged(Expression<Func<object>> property)
        {
            RaisePropertyChanged(ExpressionUtilities.PropertyToString(property));
        }

        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;

            field = value;
            NotifyPropertyChanged(propertyName);
            return true;
        }

        #region Accessibility

        public virtual string AccessibilityName { get; set; }

        public virtual string AccessibilityHelpText => null;

        /// <summary>
        /// Full when a help text is given, Minimal when only a name is given, else None.
        /// </summary>
        public virtual AccessibilitySupportLevel AccessiblitySupportLevel =>
            !string.IsNullOrEmpty(AccessibilityHelpText) ? AccessibilitySupportLevel.Full
            : !string.IsNullOrEmpty(AccessibilityName) ? AccessibilitySupportLevel.Minimal
            : AccessibilitySupportLevel.None;

        #endregion
    }

    /// <summary>
    /// Lets other objects raise PropertyChanged. The name must match the property exactly, while
    /// WPF treats a null or empty name as a change to all properties.
    /// </summary>
    public interface IPublicNotifyPropertyChanged : INotifyPropertyChanged
    {
        void NotifyPropertyChanged(string propertyName);
    }

    /// <summary>
    /// None is 0 and the default.
    /// </summary>
    public enum AccessibilitySupportLevel
    {
        None,
        Minimal,
        Full
    }
}
