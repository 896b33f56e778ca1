namespace WinGuiV5.ZenlavoModel
{
    /// <summary>
    /// The operation of a stored ad-hoc tresor task (TresorAdHocTask.Operation, kept in UserData);
    /// no operation is named by the code that stores these tasks in this version.
    /// </summary>
    public enum OperationType
    {
    }
}
