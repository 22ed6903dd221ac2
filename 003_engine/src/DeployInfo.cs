using System;
using UnityEngine;

/// <summary>
/// Общая информация необходимая для сборки таргет под определенную платформу
/// </summary>
public sealed class DeployInfo
{
    /// <summary>
    ///     Path to deploy data
    /// </summary>
    public string deployUrl { get; private set; }
    
    /// <summary>
    ///     Name of schema file
    /// </summary>
    public string schemeName { get; private set; }
    
    /// <summary>
    ///     Local deploy path
    /// </summary>
    public string deployLocalPath { get; private set; }
    
    /// <summary>
    ///     Version of deploy data
    /// </summary>
    public string deployVersion { get; private set; }

    
    /// <summary>
    /// Конструктор
    /// </summary>
    public DeployInfo(string deployUrl, string schemeName, string deployLocalPath, string deployVersion)
    {
        // These properties have private setters and are set only here, so an instance cannot
        // change after construction.
        this.deployUrl = deployUrl;
        this.schemeName = schemeName;
        this.deployLocalPath = deployLocalPath;
        this.deployVersion = deployVersion;
     }

}
