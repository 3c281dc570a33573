namespace Sellerix.Configuration;

/// <summary>
/// Environment.GetEnvironmentVariable gives null when the variable is unset.
/// </summary>
public static class ConfigurationVariables
{
    /// <summary>
    ///     The environment variable ConfigurationProviderType: which appsettings.{type}.json is laid over appsettings.json.
    /// </summary>
    public static string ConfigurationProviderTypeValue => Environment.GetEnvironmentVariable("ConfigurationProviderType");
}
