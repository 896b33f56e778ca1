namespace WinGuiV5.Metrics
{
    /// <summary>
    /// A usage metric that is sent once, as its type plus its properties.
    /// </summary>
    public interface IMetric
    {
        bool IsSent { get; }

        void Send();
    }

    /// <summary>
    /// One named value of a metric.
    /// </summary>
    public interface IMetricProperty
    {
        string Name { get; }

        string GetValue();

        void SetValue(object newValue);
    }

    /// <summary>
    /// A metric property that is also sent with a flag telling whether it was changed.
    /// </summary>
    public interface IModifiableMetricProperty
    {
        string ModifiedFlagName { get; }

        string GetModifiedFlagValue();
    }
}
