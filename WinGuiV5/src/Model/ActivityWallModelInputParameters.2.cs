/*
 * Passes a tresor id and a string-and-bool navigation callback, along with current user data.
 */
using System;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;

namespace WinGuiV5.Model
{
    class ActivityWallModelInputParameters : CurrentUserInputParameters
    {
        public TresorId TresorId;
        public Action<String, Boolean> NavToRelPath;
    }

}
