namespace WinGuiV5.Enums
{
    /// <summary>
    /// What a drag and drop onto the cloud browser does with the dropped items.
    /// </summary>
    public enum DragAndDropOperations
    {
        None,
        Copy,
        Move,
        Link,
        Upload
    }
}
