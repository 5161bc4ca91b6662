// Runs the SMTP stand-in: port from the first argument or SMTP_PORT (default 2525); prints each mail.
var port = int.Parse(args.FirstOrDefault() ?? Environment.GetEnvironmentVariable("SMTP_PORT") ?? "2525");
SmtpStandIn.Start(port, (subject, body) => Console.WriteLine($"[smtp stand-in] mail received\n  Subject: {subject}\n  Body: {body}"), CancellationToken.None);
Console.WriteLine($"[smtp stand-in] listening on 127.0.0.1:{port} (STARTTLS, AUTH)");
await Task.Delay(Timeout.Infinite);
