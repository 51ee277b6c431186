/*
 * Tests the online queries: a score query sent through the HTTP proxy setting to a local score
 * server, a null reply once that server is gone, and a per-key cooldown kept as a minute count in
 * PlayerPrefs.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class OnlineDBTests : SceneTest
{
    readonly OnlineDB db;

    public OnlineDBTests()
    {
        db = Add<OnlineDB>("OnlineDB");
        Wake();
    }

    /// <summary>
    /// Sends a form with score 120, then runs frames and sleeps 10 ms each, up to 1000 times, until
    /// the callback replaces the "none" marker. A null reply also ends the wait.
    /// </summary>
    string Query(string type)
    {
        var form = new WWWForm();
        form.AddField("score", "120");
        string reply = "none";
        db.DoWebQuery(type, form, r => reply = r);
        for (int i = 0; i < 1000 && reply == "none"; i++) { Engine.Frame(dt); Thread.Sleep(10); }
        return reply;
    }

    // One test: the proxy setting is read once per process.
    [Fact]
    public async Task QueryReachesTheServerThroughTheProxyAndAFailureGivesNull()
    {
        // Binding to port 0 lets the system pick a free port, which is read and released for the
        // server.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        var server = ScoreServer.Start(port);
        Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + port);
        Environment.SetEnvironmentVariable("http_proxy", null);

        // The server's reply lists each field on its own line: the query type, the form's score,
        // then the version, platform and device added by the query.
        Assert.Equal("type=scores\nscore=120\nversion=" + CurrentBundleVersion.version + "\nplatform=LinuxPlayer\ndevice=" +
            SystemInfo.deviceModel, Query("scores"));
        await server.StopAsync();
        Assert.Null(Query("scores"));
    }

    [Fact]
    public void CooldownPassesFirstThenOncePerPeriod()
    {
        // The first check passes and stamps the current minute; with a period of 60, a stamp 59
        // minutes old still fails, while one 60 minutes old passes and is restamped.
        Assert.True(db.CheckQueryCooldown(60, "scoresTime"));
        Assert.False(db.CheckQueryCooldown(60, "scoresTime"));
        PlayerPrefs.SetInt("scoresTime", OnlineDB.GetCurrentMins() - 59);
        Assert.False(db.CheckQueryCooldown(60, "scoresTime"));
        PlayerPrefs.SetInt("scoresTime", OnlineDB.GetCurrentMins() - 60);
        Assert.True(db.CheckQueryCooldown(60, "scoresTime"));
        Assert.Equal(OnlineDB.GetCurrentMins(), PlayerPrefs.GetInt("scoresTime"));
    }
}
