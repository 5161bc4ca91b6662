/*
 * Sends the launch report through a local SMTP server started by SmtpStandIn and checks the mail's
 * subject and body. It then checks that a component flagged isTest sends nothing, and that a send
 * with the server gone only logs an SmtpException while frames keep running.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class MailTests
{
    [Fact]
    public void LaunchReport_ReachesTheStandIn_NotWithIsTest_AndAFailureIsLoggedWhileTheGameGoesOn()
    {
        World.Fresh();
        // Binding port 0 makes the system pick a free port; the listener is stopped so the SMTP
        // server can take that port.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        SimpleBarkSenderSystem.SMTP_PORT = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        SimpleBarkSenderSystem.SMTP_HOST = "localhost";
        var mails = new BlockingCollection<(string subject, string body)>();
        using var stop = new CancellationTokenSource();
        SmtpStandIn.Start(SimpleBarkSenderSystem.SMTP_PORT, (s, b) => mails.Add((s, b)), stop.Token);
        // The pause gives the server thread time to start listening.
        Thread.Sleep(300);

        new GameObject("Reporter").AddComponent<SimpleBarkSenderSystem>();
        Host.Step();
        Assert.True(mails.TryTake(out var mail, 5000));
        Assert.Contains(DateTime.Now.Date.ToString(), mail.subject);
        Assert.Contains(SystemInfo.deviceUniqueIdentifier, mail.subject);
        Assert.Contains("deviceModel " + SystemInfo.deviceModel + " deviceName " + SystemInfo.deviceName + " deviceType Desktop", mail.body);

        new GameObject("Quiet").AddComponent<SimpleBarkSenderSystem>().isTest = true;
        Host.Step();
        Assert.False(mails.TryTake(out _, 500));

        stop.Cancel();
        Thread.Sleep(300);
        var output = new System.IO.StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            new GameObject("Unreached").AddComponent<SimpleBarkSenderSystem>();
            Host.Step();
            Host.Step();
        }
        finally { Console.SetOut(console); }
        Assert.Contains("SmtpException", output.ToString());
        // Four frames, one per Host.Step since World.Fresh, show that the failed send did not stop
        // the frame loop.
        Assert.Equal(4, Time.frameCount);
    }
}
