using Google.Protobuf;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Utilities;
using Enum = System.Enum;
using Exception = System.Exception;
using Task = System.Threading.Tasks.Task;

namespace WinGuiV5.ZenlavoModel
{
    /// <summary>
    /// Stores user specific information in the user's profile.
    /// </summary>
    public class UserData : IDisposable
    {
        
        public class NpsData
        {
            public NpsData()
            {
            }
            [JsonProperty("NpsSetToLater")]
            public DateTime NpsSetToLater { get; set; }
            [JsonProperty("NpsRequested")]
            public string NpsRequested { get; set; }
        }




        #region Constructors and Destructors

        private UserSpecificObjects currentUser;

        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserData"/> class.
        /// </summary>
        public UserData(UserSpecificObjects current)
        {
            this.currentUser = current;
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Recents enabled changed.
        /// </summary>
        public event Action<bool> RecentsEnabledChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Checks if migration is necessary. If so then migrate user data to AsyncGui profile.
        /// </summary>
        internal async Task MigrateIfNeededAsync()
        {
            if (!currentUser.Global.GlobalSpecificData.IsUserDataMigrationHappened)
            {
                await MigrateDataToAsyncGuiAsync();

                if (!currentUser.Global.GlobalSpecificData.SendAnonymousLogsEnabled)
                {
                    currentUser.Global.GlobalSpecificData.SendMetricsEnabled = false;
                }

                currentUser.Global.GlobalSpecificData.IsUserDataMigrationHappened = true;
            }
        }

        /// <summary>
        /// Migrate data to AsyncUI profile.
        /// </summary>
        private async Task MigrateDataToAsyncGuiAsync()
        {
            try
            {
                var values = Enum.GetValues(typeof(UserDataValues)).Cast<UserDataValues>();
                foreach (UserDataValues value in values)
                {
                    try
                    {
                        var profile = await GetDataFromProfileAsync(value.ToString(), true);

                        byte[] data = profile.ToByteArray();

                        if (data != null && data.Length > 0)
                        {
                            await SetDataInProfileAsync(value.ToString(), data);
                        }
                    }
                    catch (Exception ex)
                    {
                        await App.Current.Logger.LogErrorAsync("Inner error while migrateDataToAsyncGui", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Error while migrateDataToAsyncGui", ex);
            }
        }

        /// <summary>
        /// Gets the last tresor base path.
        /// </summary>
        /// <returns>The save lat tresor base path.</returns>
        public async Task<string> GetLastTresorBasePathAsync()
        {
            ByteString data = await GetDataFromProfileAsync(UserDataValues.LastTresorBasePath.ToString());

            if (data == null)
            {
                return ContextEnvironment.DefaultTresorPath;
            }

            byte[] dataByte = data.ToByteArray();

            string value = Encoding.Unicode.GetString(dataByte);

            return value.Length == 0 ? ContextEnvironment.DefaultTresorPath : value;
        }

        /// <summary>
        /// Saves the tresor path used.
        /// </summary>
        /// <param name="value">Path of last selected tresor base.</param>
        public async Task SetLastTresorBasePathAsync(string value)
        {
            byte[] data = Encoding.Unicode.GetBytes(value);

            await SetDataInProfileAsync(UserDataValues.LastTresorBasePath.ToString(), data);
        }

        /// <summary>
        /// Gets the default save load last path.
        /// </summary>
        /// <returns>The default save load last path.</returns>
        public async Task<string> GetDefaultSaveLoadLastPathAsync()
        {
            ByteString data = await GetDataFromProfileAsync(UserDataValues.DefaultSaveLoadLastPath.ToString());

            if (data == null)
            {
                return ContextEnvironment.DefaultTresorPath;
            }

            byte[] dataByte = data.ToByteArray();

            string value = Encoding.Unicode.GetString(dataByte);

            if (value.Length == 0)
            {
                return ContextEnvironment.DefaultTresorPath;
            }

            return value;
        }

        public async Task SetDefaultSaveLoadLastPathAsync(string value)
        {
            byte[] data = Encoding.Unicode.GetBytes(value);

            await SetDataInProfileAsync(UserDataValues.DefaultSaveLoadLastPath.ToString(), data);
        }

        /// <summary>
        /// Gets the unpause notify.
        /// </summary>
        /// <returns>The unpause notify.</returns>
        public async Task<bool> GetUnpauseNotifyAsync()
        {
            var data = await GetDataFromProfileAsync(UserDataValues.UnapuseNotify.ToString());

            var dataByte = data?.ToByteArray();

            if (dataByte == null || dataByte.Length == 0)
            {
                return false;
            }

            return dataByte[0] == 1;

        }

        /// <summary>
        /// Sets the unpause notify.
        /// </summary>
        /// <param name="value">If set to true value.</param>
        public async Task SetUnpauseNotifyAsync(bool value)
        {
            byte[] data = { (byte) (value ? 1 : 0) };

            await SetDataInProfileAsync(UserDataValues.UnapuseNotify.ToString(), data);
        }

        /// <summary>
        /// Gets the coachmarks tutorial shown new.
        /// </summary>
        /// <returns>The coachmarks tutorial shown new.</returns>
        public async Task<bool> GetCoachmarksTutorialShownNewAsync()
        {
            var data = await GetDataFromProfileAsync(UserDataValues.CoachmarksTutorialShownNew.ToString());

            var dataByte = data?.ToByteArray();

            if (dataByte == null || dataByte.Length == 0)
            {
                return false;
            }

            return dataByte[0] == 1;

        }

        /// <summary>
        /// Sets the coachmarks tutorial shown new.
        /// </summary>
        /// <param name="value">If set to true value.</param>
        public async Task SetCoachmarksTutorialShownNewAsync(bool value)
        {
            byte[] data = { (byte) (value ? 1 : 0) };

            await SetDataInProfileAsync(UserDataValues.CoachmarksTutorialShownNew.ToString(), data);
        }

        /// <summary>
        /// Gets the did recieve naviagtion ab test.
        /// </summary>
        /// <returns>The did recieve naviagtion ab test.</returns>
        public async Task<bool> GetDidRecieveNaviagtionAbTestAsync()
        {
            var data = await GetDataFromProfileAsync(UserDataValues.DidRecieveNaviagtionAbTest.ToString());

            var dataByte = data?.ToByteArray();

            if (dataByte == null || dataByte.Length == 0)
            {
                return false;
            }

            return dataByte[0] == 1;

        }

        /// <summary>
        /// Sets the did recieve naviagtion ab test.
        /// </summary>
        /// <param name="value">If set to true value.</param>
        public async Task SetDidRecieveNaviagtionAbTestAsync(bool value)
        {
            byte[] data = { (byte) (value ? 1 : 0) };

            await SetDataInProfileAsync(UserDataValues.DidRecieveNaviagtionAbTest.ToString(), data);
        }

        /// <summary>
        /// Gets a value indicating whether move warning has been shown and okayed.
        /// </summary>
        /// <returns>Flag for move warning.</returns>
        public async Task<bool> GetMoveWarningOkayedAsync()
        {
            var data = await GetDataFromProfileAsync(UserDataValues.MoveWarningOkayed.ToString());

            var dataByte = data?.ToByteArray();

            if (dataByte == null || dataByte.Length == 0)
            {
                return false;
            }

            return dataByte[0] == 1;

        }

        /// <summary>
        /// Gets a value indicating whether the user turned DRM off (the RMS setting of a new tresor).
        /// </summary>
        /// <returns>Flag for DRM turned off.</returns>
        public async Task<bool> GetDrmTurnedOffByUserAsync()
        {
            var data = await GetDataFromProfileAsync(UserDataValues.DrmTurnedOffByUser.ToString());

            var dataByte = data?.ToByteArray();

            return dataByte != null && dataByte.Length > 0 && dataByte[0] == 1;
        }

        /// <summary>
        /// Sets the move warning has been shown and okayed.
        /// </summary>
        /// <param name="value">If set to true value.</param>
        public async Task SetMoveWarningOkayedAsync(bool value)
        {
            byte[] data = { (byte) (value ? 1 : 0) };

            await SetDataInProfileAsync(UserDataValues.MoveWarningOkayed.ToString(), data);
        }

        /// <summary>
        /// Gets a value indicating whether copy warning has been shown and okayed.
        /// </summary>
        /// <returns>Flag for copy warning.</returns>
        public async Task<bool> GetCopyWarningOkayedAsync()
        {
            var data = await GetDataFromProfileAsync(UserDataValues.CopyWarningOkayed.ToString());

            var dataByte = data?.ToByteArray();

            if (dataByte == null || dataByte.Length == 0)
            {
                return false;
            }

            return dataByte[0] == 1;

        }

        /// <summary>
        /// Sets the copy warning has been shown and okayed.
        /// </summary>
        /// <param name="value">If set to true value.</param>
        public async Task SetCopyWarningOkayedAsync(bool value)
        {
            byte[] data = { (byte) (value ? 1 : 0) };

            await SetDataInProfileAsync(UserDataValues.CopyWarningOkayed.ToString(), data);
        }

        /// <summary>
        /// Gets the rename warning has been shown and okayed.
        /// </summary>
        /// <returns>Flag for rename warning.</returns>
        public async Task<bool> GetRenameWarningOkayedAsync()
        {
            var data = await GetDataFromProfileAsync(UserDataValues.RenameWarningOkayed.ToString());

            var dataByte = data?.ToByteArray();

            if (dataByte == null || dataByte.Length == 0)
            {
                return false;
            }

            return dataByte[0] == 1;

        }

        /// <summary>
        /// Sets the rename warning has been shown and okayed.
        /// </summary>
        /// <param name="value">If set to true value.</param>
        public async Task SetRenameWarningOkayedAsync(bool value)
        {
            byte[] data = { (byte) (value ? 1 : 0) };

            await SetDataInProfileAsync(UserDataValues.RenameWarningOkayed.ToString(), data);
        }

        /// <summary>
        /// Gets the AccountPortalCountdownShown
        /// </summary>
        /// <returns>The AccountPortalCountdownShown.</returns>
        public async Task<bool> GetAccountPortalCountdownShownAsync()
        {
            var data = await GetDataFromProfileAsync(UserDataValues.AccountPortalCountdownShown.ToString());

            var dataByte = data?.ToByteArray();

            if (dataByte == null || dataByte.Length == 0)
            {
                return false;
            }

            bool value = dataByte[0] == 1;

            return value;

        }

        /// <summary>
        /// Sets the AccountPortalCountdownShown
        /// </summary>
        /// <param name="value">If set to true value.</param>
        public async Task SetAccountPortalCountdownShownAsync(bool value)
        {
            byte[] data = { (byte) (value ? 1 : 0) };

            await SetDataInProfileAsync(UserDataValues.AccountPortalCountdownShown.ToString(), data);
        }

        /// <summary>
        /// Gets the credit card dissmiss date
        /// </summary>
        /// <returns>The credit card dissmiss date.</returns>
        public async Task<DateTime?> GetCreditCardDissmissDateAsync()
        {
            var data = await GetDataFromProfileAsync(UserDataValues.CreditCardDissmissDate.ToString());

            var dataByte = data?.ToByteArray();

            if (dataByte == null || dataByte.Length == 0)
            {
                return null;
            }

            DateTime value = BitConverter.ToInt64(dataByte, 0).FromUnixTime();

            return value;

        }

        /// <summary>
        /// Sets the credit card dissmiss date
        /// </summary>
        public async Task SetCreditCardDissmissDateAsync(DateTime? value)
        {
            if (value == null)
            {
                await RemoveDataFromProfileAsync(UserDataValues.CreditCardDissmissDate.ToString());
                return;
            }

            byte[] data = BitConverter.GetBytes(((DateTime)value).ToUnixTime());

            await SetDataInProfileAsync(UserDataValues.CreditCardDissmissDate.ToString(), data);
        }


        /// <summary>
        /// Gets the HasCreatedFileRequest
        /// </summary>
        /// <returns>The HasCreatedFileRequest.</returns>
        public Task<bool> GetHasCreatedFileRequestAsync()
        {
            return GetBoolValueAsync(UserDataValues.HasCreatedFileRequest, false);
        }

        /// <summary>
        /// Sets the HasCreatedFileRequest
        /// </summary>
        public async Task SetHasCreatedFileRequestAsync(bool value)
        {
            await SetBoolValueAsync(UserDataValues.HasCreatedFileRequest, value);
        }

        /// <summary>
        /// Gets a bool value
        /// </summary>
        private async Task<bool> GetBoolValueAsync(UserDataValues key, bool defaultValue)
        {
            var data = await GetDataFromProfileAsync(key.ToString());

            var dataByte = data?.ToByteArray();

            if (dataByte == null || dataByte.Length == 0)
            {
                return defaultValue;
            }

            return dataByte[0] == 1;
        }

        /// <summary>
        /// Sets a bool value
        /// </summary>
        private async Task SetBoolValueAsync(UserDataValues key, bool value)
        {
            byte[] data = { (byte)(value ? 1 : 0) };

            await SetDataInProfileAsync(key.ToString(), data);
        }

        /// <summary>
        /// Gets the IsGamificationHidden
        /// </summary>
        /// <returns>The IsGamificationHidden.</returns>
        public async Task<bool> GetIsGamificationHiddenAsync()
        {
            var data = await GetDataFromProfileAsync(UserDataValues.IsGamificationHidden.ToString());

            var dataByte = data?.ToByteArray();

            if (dataByte == null || dataByte.Length == 0)
            {
                return false;
            }

            return dataByte[0] == 1;
        }

        /// <summary>
        /// Sets the IsGamificationHidden
        /// </summary>
        /// <param name="value">Value to set</param>
        public async Task SetIsGamificationHiddenAsync(bool value)
        {
            byte[] data = { (byte)(value ? 1 : 0) };

            await SetDataInProfileAsync(UserDataValues.IsGamificationHidden.ToString(), data);
        }

        /// <summary>
        /// Gets the IsOrWasGamificationActive
        /// </summary>
        /// <returns>The IsOrWasGamificationActive.</returns>
        public async Task<bool> GetIsOrWasGamificationActiveAsync()
        {
            var data = await GetDataFromProfileAsync(UserDataValues.IsOrWasGamificationActive.ToString());

            var dataByte = data?.ToByteArray();

            if (dataByte == null || dataByte.Length == 0)
            {
                return false;
            }

            return dataByte[0] == 1;
        }

        /// <summary>
        /// Sets the IsOrWasGamificationActive
        /// </summary>
        /// <param name="value">Value to set</param>
        public async Task SetIsOrWasGamificationActiveAsync(bool value)
        {
            byte[] data = { (byte)(value ? 1 : 0) };

            await SetDataInProfileAsync(UserDataValues.IsOrWasGamificationActive.ToString(), data);
        }
        

        /// <summary>
        /// Set value in current user profile
        /// </summary>
        private async System.Threading.Tasks.Task SetDataInProfileAsync(string identifier, byte[] data)
        {
            try
            {
                await Core.Master.SetUserVariableAsync(identifier, ByteString.CopyFrom(data));
            }
            catch (CoreException ex)
            {
                Logger.LogException(ex.Error.Code.ToString(), ex);
            }
            catch (Exception ex)
            {
                Logger.LogException("setDataInProfile failed.", ex);
            }
        }

        /// <summary>
        /// Remove data from current user profile
        /// </summary>
        private async Task RemoveDataFromProfileAsync(string identifier, bool isLegacyRemove = false)
        {
            try
            {
                await Core.Master.SetUserVariableAsync(identifier, ByteString.Empty, isLegacyRemove);
            }
            catch (CoreException ex)
            {
                Logger.LogException(ex.Error.Code.ToString(), ex);
            }
            catch (Exception ex)
            {
                Logger.LogException("removeDataFromProfile failed.", ex);
            }
        }

        /// <summary>
        /// Get value from current user profile
        /// </summary>
        private async Task<ByteString> GetDataFromProfileAsync(string identifier, bool isLegacy = false)
        {
            var userVariableResult = await Core.Master.GetUserVariableAsync(identifier, isLegacy);

            return userVariableResult.Result?.Value;
        }


        public void SaveTresorAdhocTask(TresorAdHocTask task)
        {
            lock (AdhocLock)
            {
                List<TresorAdHocTask> allTasks = LoadTresorAdhocTasks();

                allTasks.Add(task);

                SaveTresorAdhocTasks(allTasks);

            }

        }

        public List<TresorAdHocTask> GetTresorAdhocTasksForTresor(string tresorUri)
        {
            lock (AdhocLock)
            {
                List<TresorAdHocTask> allTasks = LoadTresorAdhocTasks();

                List<TresorAdHocTask> result = new List<TresorAdHocTask>();

                foreach (TresorAdHocTask task in allTasks)
                {
                    if (task.TresorUri.ToLower().Equals(tresorUri.ToLower()))
                    {
                        result.Add(task);
                    }
                }

                return result;
            }

        }

        public void RemoveAdhocTask(TresorAdHocTask task)
        {
            lock (AdhocLock)
            {
                List<TresorAdHocTask> allTasks = LoadTresorAdhocTasks();

                allTasks.Remove(task);

                SaveTresorAdhocTasks(allTasks);
            }
        }

        public void RemoveAllAdhocTask()
        {
            try
            {
                File.Delete(AdhocTaskFile);
            }
            catch { }
        }

        internal List<TresorAdHocTask> GetAllTresorAdhockTasks()
        {
            List<TresorAdHocTask> result;

            lock (AdhocLock)
            {
                result = LoadTresorAdhocTasks();
            }

            return result;
        }

        private void SaveTresorAdhocTasks(List<TresorAdHocTask> tasks)
        {
            BinaryFormatter formatter = new BinaryFormatter();

            Stream stream = new FileStream(AdhocTaskFile, FileMode.Create, FileAccess.Write, FileShare.None);

            formatter.Serialize(stream, tasks);
            stream.Close();
        }

        private List<TresorAdHocTask> LoadTresorAdhocTasks()
        {
            if (!File.Exists(AdhocTaskFile))
            {
                return new List<TresorAdHocTask>();
            }

            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new AdhocTaskBinder();

            Stream stream = new FileStream(AdhocTaskFile, FileMode.Open, FileAccess.Read, FileShare.Read);

            List<TresorAdHocTask> result = formatter.Deserialize(stream) as List<TresorAdHocTask>;

            stream.Close();

            if (result == null)
            {
                throw new Exception("Failed to get object and type from serialized data.");
            }

            return result;
        }

        /// <summary>
        /// Restricts the types that can be read from the adhoc task file.
        /// </summary>
        private sealed class AdhocTaskBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType($"{typeName}, {assemblyName}", false);

                if (!IsAllowedType(type))
                {
                    throw new SerializationException($"Type not allowed: {typeName}");
                }

                return type;
            }

            private static bool IsAllowedType(Type type)
            {
                if (type == null)
                {
                    return false;
                }

                if (type.IsArray)
                {
                    return IsAllowedType(type.GetElementType());
                }

                if (type.IsGenericType)
                {
                    Type definition = type.GetGenericTypeDefinition();
                    return (definition == typeof(List<>) || definition == typeof(Nullable<>))
                           && type.GetGenericArguments().All(IsAllowedType);
                }

                return type.Assembly == typeof(TresorAdHocTask).Assembly
                       || type.IsPrimitive
                       || type.IsEnum
                       || type == typeof(string)
                       || type == typeof(DateTime)
                       || type == typeof(TimeSpan)
                       || type == typeof(Guid)
                       || type == typeof(decimal);
            }
        }

        /// <summary>
        /// Adhoc task filename
        /// </summary>
        public string AdhocTaskFile
        {
            get
            {
                return
                    $"{ContextEnvironment.ProfilesDirectory.FixPath()}{currentUser.Email}\\adhoc.tasks";
            }
        }

        public string SelectiveSyncConfigFile
        {
            get
            {
                return $"{ContextEnvironment.ProfilesDirectory.FixPath()}{currentUser.Email}\\ssync.config";
            }
        }

        #endregion

        #region Dispose Pattern Members
        public object AdhocLock = new object();

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }

            disposed = true;
        }
        #endregion Dispose Pattern Members
    }
}
