namespace WinGuiV5.DRM.ZenlavoRmsLibrary.NegoEx.DataFormat
{
    /// <summary>
    /// A part of a message whose variable-length data goes into the message's payload.
    /// </summary>
    public interface IGeneratesPayload
    {
        void GeneratePayload(NegoExPayload payload);
    }
}
