namespace allavio_Utils
{
    public enum MeasureDirection
    {
        x,
        y,
        // The same direction as y.
        Vertical
    }

    public enum MeasurementUnits
    {
        Pixels,
        pt
    }
}
