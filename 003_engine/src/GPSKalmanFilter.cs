/// <summary>
/// Smooths the device's positions: one 1-D Kalman filter (Kalmen1DFilter) for latitude and one for
/// longitude, in meters, one step a second.
/// </summary>
public sealed class GPSKalmanFilter
{
    /// <summary>
    /// Meters in a degree of a great circle (the Earth's equatorial radius times pi / 180).
    /// </summary>
    public const double DEG_TO_METER = 6378137.0 * System.Math.PI / 180.0;
    public const double METER_TO_DEG = 1.0 / DEG_TO_METER;

    private const double TimeStep = 1.0;
    private const double ProcessNoise = 1.0;

    private readonly Kalmen1DFilter _latitude = new Kalmen1DFilter(TimeStep, ProcessNoise);
    private readonly Kalmen1DFilter _longitude = new Kalmen1DFilter(TimeStep, ProcessNoise);

    public bool IsInited { get; private set; }

    public double Latitude
    {
        get { return _latitude.getPosition() * METER_TO_DEG; }
    }

    public double Longitude
    {
        get { return _longitude.getPosition() * METER_TO_DEG; }
    }

    /// <summary>
    /// One step with a new fix of the given accuracy in meters: the first fix is taken as it is;
    /// later ones move the estimate toward the fix, the more the less noisy the fix is.
    /// </summary>
    public void Process(double latitude, double longitude, double accuracy)
    {
        double noise = System.Math.Max(accuracy, 1.0);
        if (!IsInited)
        {
            _latitude.setState(latitude * DEG_TO_METER, 0d, noise);
            _longitude.setState(longitude * DEG_TO_METER, 0d, noise);
            IsInited = true;
            return;
        }
        _latitude.predict(0d);
        _latitude.update(latitude * DEG_TO_METER, noise);
        _longitude.predict(0d);
        _longitude.update(longitude * DEG_TO_METER, noise);
    }
}
