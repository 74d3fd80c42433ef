using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Microsoft.Extensions.Logging.Abstractions;
using Newtonsoft.Json.Linq;
using Syvivio.Platform.Api.Client;
using Xunit;

/// <summary>
/// Starts the BSS platform stand-in (stubs/BssPlatform) on a free loopback port for the tests that share it.
/// </summary>
public sealed class StandIn : IDisposable
{
    public static readonly string RepoRoot = FindRepoRoot();
    public readonly Uri BaseUri;
    public readonly JObject Seed = JObject.Parse(File.ReadAllText(Path.Combine(RepoRoot, "stubs", "BssPlatform", "seed.json")));
    private readonly Process _process;

    public StandIn() : this(new Dictionary<string, string>())
    {
    }

    internal StandIn(IDictionary<string, string> settings)
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        BaseUri = new Uri($"http://127.0.0.1:{port}/");

#if DEBUG
        var configuration = "Debug";
#else
        var configuration = "Release";
#endif
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (var argument in new[] { "run", "--no-build", "-c", configuration, "--project", Path.Combine(RepoRoot, "stubs", "BssPlatform"), "--", "--urls", BaseUri.ToString().TrimEnd('/') })
            start.ArgumentList.Add(argument);
        foreach (var setting in settings)
        {
            start.ArgumentList.Add("--" + setting.Key);
            start.ArgumentList.Add(setting.Value);
        }
        _process = Process.Start(start)!;
        _process.OutputDataReceived += (_, _) => { };
        _process.ErrorDataReceived += (_, _) => { };
        _process.BeginOutputReadLine();
        _process.BeginErrorReadLine();

        for (var tries = 0; ; tries++)
        {
            try
            {
                using var client = new TcpClient();
                client.Connect(IPAddress.Loopback, port);
                break;
            }
            catch (SocketException) when (tries < 300 && !_process.HasExited)
            {
                Thread.Sleep(100);
            }
        }
    }

    public string Credential(string name) => Seed["credentials"]![name]!.ToString();

    /// <summary>A client made as PSClient makes it: OAuth2 password grant with the seed's credentials.</summary>
    public BssClient CreateClient(string? password = null) => new BssClient(Credential("clientKey"), Credential("clientSecret"),
        Credential("username"), password ?? Credential("password"), BaseUri, NullLogger<BssClient>.Instance);

    public BssClientProvider CreateProvider() => new BssClientProvider(Credential("clientKey"), Credential("clientSecret"),
        Credential("username"), Credential("password"), BaseUri, NullLogger.Instance);

    /// <summary>An item as the stand-in holds it, read with the seed's API token.</summary>
    public JObject Stored(string collection, object id)
    {
        using var http = new HttpClient { BaseAddress = BaseUri };
        http.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", Credential("apiToken"));
        return JObject.Parse(http.GetStringAsync($"{collection}/{id}?include=billingaddress,customfields").Result);
    }

    public void Dispose()
    {
        _process.Kill(entireProcessTree: true);
        _process.WaitForExit();
    }

    private static string FindRepoRoot()
    {
        var directory = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(directory!.FullName, "BackEnd.sln")))
            directory = directory.Parent;
        return directory.FullName;
    }
}

[CollectionDefinition("stand-in")]
public class StandInCollection : ICollectionFixture<StandIn>
{
}
