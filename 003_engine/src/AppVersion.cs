using System.Collections.Generic;

/// <summary>
/// Versions of the client's reference data.
/// </summary>
public static class AppVersion
{
    /// <summary>
    /// The data version this client loads.
    /// </summary>
    public const string DeployVersion = "1";

    /// <summary>
    /// Every data version this client can read.
    /// </summary>
    public static readonly IEnumerable<string> DeployVersions = new[] { DeployVersion };
}
