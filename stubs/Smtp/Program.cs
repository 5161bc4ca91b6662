// Runs the SMTP stand-in: port from the first argument or SMTP_PORT (default 2525); prints each mail.
// SIGTERM or SIGINT stops it, and its certificate leaves this user's trusted roots.
using System.Runtime.InteropServices;

var port = int.Parse(args.FirstOrDefault() ?? Environment.GetEnvironmentVariable("SMTP_PORT") ?? "2525");
using var stop = new CancellationTokenSource();
var stopped = new TaskCompletionSource();
void Stop(PosixSignalContext context) { context.Cancel = true; stop.Cancel(); stopped.TrySetResult(); }
using var term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, Stop);
using var interrupt = PosixSignalRegistration.Create(PosixSignal.SIGINT, Stop);
SmtpStandIn.Start(port, (subject, body) => Console.WriteLine($"[smtp stand-in] mail received\n  Subject: {subject}\n  Body: {body}"), stop.Token);
Console.WriteLine($"[smtp stand-in] listening on 127.0.0.1:{port} (STARTTLS, AUTH)");
await stopped.Task;
