/*
 * Holds the bindable state behind dialog rows: a tresor offered for trash emptying, a
 * feature-limit notice with an upgrade action, and that notice's tooltip text. Every setter
 * returns early when the new value equals the old one, so change notifications fire only on real
 * changes. Computed properties such as SpecialStateText, HasToolTip and ToEmptyTresorViewModel's
 * Description store nothing themselves. Instead, the setters of the values they read also raise
 * the computed property's name, so bound views re-read them. Each class relies on ViewModelBase's
 * NotifyPropertyChanged with literal property names, so a renamed property must have its string
 * updated too.
 */
using System;
using System.Collections.Generic;
using SmartFormat;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;
using Garrimex.Asyncapi.Messages.Error.Types;
using System.Windows.Input;
using WinGuiV5.Model;
using WinGuiV5.App.NotificationWindow;
using Garrimex.Asyncapi.Messages.Daemon.Types;
using System.Windows;
using Converter = WinGuiV5.Utilities.Converter;
using WinGuiV5.Properties;
using WinGuiV5;
using WinGuiV5.Controls;
using System.Windows.Controls;
using WinGuiV5.Extensions;
using WinGuiV5.Handlers;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// One tresor in the empty-all-trashes list. It holds the tresor's id and name, the bytes its
    /// trash holds, its reader and shared flags, and whether the user has it ticked for deletion.
    /// </summary>
    public class ToEmptyTresorViewModel : ViewModelBase
    {
        private string m_name;
        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                if (string.Equals(m_name, value, StringComparison.Ordinal))
                {
                    return;
                }

                m_name = value;
                NotifyPropertyChanged("Name");
            }
        }

        private ulong m_deletedItemInBytes;
        public ulong DeletedItemInBytes
        {
            get
            {
                return m_deletedItemInBytes;
            }
            set
            {
                if (m_deletedItemInBytes == value)
                {
                    return;
                }

                m_deletedItemInBytes = value;
                // Description is built from this byte count, so its change is raised too;
                // otherwise a bound view would keep showing the old size.
                NotifyPropertyChanged("Description");
                NotifyPropertyChanged("DeletedItemInBytes");
            }
        }

        private bool m_isReader;
        public bool IsReader
        {
            get
            {
                return m_isReader;
            }
            // The setter is private because the constructor fixes this flag and uses it right away
            // to decide the starting selection.
            private set
            {
                if (m_isReader == value)
                {
                    return;
                }

                m_isReader = value;
                NotifyPropertyChanged("SpecialStateText");
                NotifyPropertyChanged("IsReader");
            }
        }

        private bool m_isShared;
        public bool IsShared
        {
            get
            {
                return m_isShared;
            }
            // The setter is private and only the constructor sets it; SpecialStateText is
            // re-raised because its text depends on this flag.
            private set
            {
                if (m_isShared == value)
                {
                    return;
                }

                m_isShared = value;
                NotifyPropertyChanged("SpecialStateText");
                NotifyPropertyChanged("IsShared");
            }
        }

        /// <summary>
        /// Rows start selected, and the constructor clears this only for reader tresors.
        /// </summary>
        private bool m_isSelected = true;
        public bool IsSelected
        {
            get
            {
                return m_isSelected;
            }
            set
            {
                if (m_isSelected == value)
                {
                    return;
                }

                m_isSelected = value;
                NotifyPropertyChanged("IsSelected");
            }
        }

        public string SpecialStateText
        {
            get
            {
                // Reader takes precedence over shared: a tresor that is both shows only the viewer
                // text, and one that is neither shows an empty string.
                if(IsReader)
                {
                    return Resources.EmptyAllTrashes_ViewerTresor;
                }

                if(IsShared)
                {
                    return Resources.EmptyAllTrashes_SharedTresor;
                }

                return string.Empty;
            }
        }

        private TresorId m_id;
        /// <summary>
        /// Tresorid
        /// </summary>
        public TresorId Id
        {
            get
            {
                return m_id;
            }
            set
            {
                // EqualityComparer<TresorId>.Default copes with a null m_id on the first
                // assignment and uses whatever equality TresorId defines.
                if (EqualityComparer<TresorId>.Default.Equals(m_id, value))
                {
                    return;
                }

                m_id = value;
                NotifyPropertyChanged("Id");
            }
        }

        public string Description
        {
            get
            {
                // Recomputed on each read: FormatBytes turns the byte count into text with unit
                // "B", and SmartFormat inserts it into the localized template.
                return Smart.Format(Resources.EmptyAllTrashes_IndividualTresorTrashSizeBeforeDelete, CommonUtils.FormatBytes(DeletedItemInBytes, "B", true));
            }
        }

        public ToEmptyTresorViewModel(TresorId id, string name, bool isReader, ulong delBytes, bool isShared)
        {
            Id = id;
            Name = name;
            DeletedItemInBytes = delBytes;
            // IsReader has to be assigned before the check below reads it, because the selection
            // default depends on it.
            IsReader = isReader;

            if(IsReader)
            {
                // Reader tresors start unticked, so they are left out of the emptying unless the
                // user ticks them.
                IsSelected = false;
            }

            IsShared = isShared;
        }
    }

    /// <summary>
    /// State for a feature-limit notice: main and secondary text, the limit type, a business flag,
    /// an optional tooltip and an upgrade link bound to UpgradeCommand.
    /// </summary>
    public class FeatureLimitViewModel : ViewModelBase
    {
        private string m_mainText;
        public string MainText
        {
            get { return m_mainText; }
            set 
            {
                if(string.Equals(m_mainText, value, StringComparison.Ordinal))
                {
                    return;
                }

                m_mainText = value;
                NotifyPropertyChanged("MainText");
            }
        }

        private string m_secondaryText;
        public string SecondaryText
        {
            get { return m_secondaryText; }
            set
            {
                if (string.Equals(m_secondaryText, value, StringComparison.Ordinal))
                {
                    return;
                }

                m_secondaryText = value;
                NotifyPropertyChanged("SecondaryText");
            }
        }

        private string m_upgradeLinkText;
        public string UpgradeLinkText
        {
            get { return m_upgradeLinkText; }
            set
            {
                if (string.Equals(m_upgradeLinkText, value, StringComparison.Ordinal))
                {
                    return;
                }

                m_upgradeLinkText = value;
                NotifyPropertyChanged("UpgradeLinkText");
            }
        }

        private ICommand m_upgradeCommand;
        public ICommand UpgradeCommand
        {
            get { return m_upgradeCommand; }
            set
            {
                // Object.Equals accepts null on either side and compares by reference unless the
                // command type overrides Equals.
                if (Object.Equals(m_upgradeCommand, value))
                {
                    return;
                }

                m_upgradeCommand = value;
                NotifyPropertyChanged("UpgradeCommand");
            }
        }

        private FeatureLimitToolTipViewModel m_featureLimitToolTip;
        public FeatureLimitToolTipViewModel FeatureLimitToolTip 
        { 
            get { return m_featureLimitToolTip; }
            set
            {
                if (object.Equals(m_featureLimitToolTip, value))
                {
                    return;
                }

                m_featureLimitToolTip = value;
                // HasToolTip is derived from this property, so bound views are told to re-read it
                // as well.
                NotifyPropertyChanged("HasToolTip");
                NotifyPropertyChanged("FeatureLimitToolTip");
            }
        }

        public bool HasToolTip 
        { 
            get 
            {
                // Stays false until a tooltip model is assigned, which lets a view hide the
                // tooltip area.
                return FeatureLimitToolTip != null;
            }
        }

        private FeatureLimitType m_type;
        public FeatureLimitType LimitType
        {
            get { return m_type; }
            set
            {
                if(m_type == value)
                {
                    return;
                }

                m_type = value;
                NotifyPropertyChanged("LimitType");
            }
        }

        private bool m_isBusiness;
        public bool IsBusiness
        {
            get { return m_isBusiness; }
            set
            {
                if (m_isBusiness == value)
                {
                    return;
                }

                m_isBusiness = value;
                NotifyPropertyChanged("IsBusiness");
            }
        }

        public FeatureLimitViewModel(FeatureLimitType type, bool isBusiness)
        {
            IsBusiness = isBusiness;

            // The command parameter is ignored. Every click opens the upgrade site through
            // CommonUtils with the tresor-limit metric, whatever LimitType holds.
            UpgradeCommand = new AsyncDelegateCommand(async a => await CommonUtils.NavigateToUpgradeSite(App.Current.Global, UpgradeMetricsType.UpgradeMetrics_TresorLimit));
            // ToUpper applies the current culture's casing rules to the localized label.
            UpgradeLinkText = Resources.MessageBox_Upgrade.ToUpper();

            LimitType = type;
        }
    }

    /// <summary>
    /// Title and description text for the feature-limit tooltip. Assigning one to
    /// FeatureLimitViewModel.FeatureLimitToolTip makes HasToolTip true.
    /// </summary>
    public class FeatureLimitToolTipViewModel : ViewModelBase
    {
        private string m_title;
        public string Title 
        { 
            get { return m_title; }
            set
            {
                if(string.Equals(m_title, value, StringComparison.Ordinal))
                {
                    return;
                }

                m_title = value;
                NotifyPropertyChanged("Title");
            }
        }

        private string m_description;
        public string Description
        {
            get { return m_description; }
            set
            {
                if (string.Equals(m_description, value, StringComparison.Ordinal))
                {
                    return;
                }

                m_description = value;
                NotifyPropertyChanged("Description");
            }
        }
    }
}
