using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using WrapTresors;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Hardcodet.Wpf.TaskbarNotification;
using Microsoft.Win32;
using Microsoft.Practices.ServiceLocation;
using System.ComponentModel;
using WinGuiV5.Commands;
using WinGuiV5.Model;
using WinGuiV5.View;
using Zenlavo.AsyncApi;
using System.Windows.Controls;
using Zenlavo.AsyncCore;
using Zenlavo.AsyncCore.ManagedWrapper;
using System.Windows.Shell;
using WinGui.Utilities.ApiWrappers;
using WinGui.Utilities.Tables;
using Newtonsoft.Json;
using WorkingWithFiles;
using System.Windows.Controls.Primitives;
using WGL = WinGui.Utilities.Localization.WinGuiLocalization;
using WinGuiV5.Utilities;
using MessageBox = WinGuiV5.View.MessageBox;
using Utils = WinGui.Utilities.Utils;
using Zenlavo.AsyncCore.ManagedWrapper.Log;
using WinGui.Utilities;
using WinGui.Utilities.WGServices;
using WinGuiV5.ViewModel.Events;
using WinGui.ViewModel.Filtering.FilteringBehaviors;
using WinGui.ViewModel.Filtering.Base;
using WinGuiV5.View.Edx;
using System.Collections.Concurrent;
using WinGuiV5.Base.Loadables;
using WPFFolderBrowser;
using WinGuiV5.Model.Comparers;
using WinGui.Utilities.Comparers;
using WinGuiV5.ViewModel.ContactsView.PendingRequestsSubview;
using WinGui.ViewModel;
using System.IO;
using Path = WorkingWithFiles.Path;
using WinGuiV5.View.EncryptedLinks;
using System.Reflection.Emit;
using WinGuiV5.View.Spash;
using System.Runtime.Remoting.Channels;

namespace WinGuiV5.ViewModel
{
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
