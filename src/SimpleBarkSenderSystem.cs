/*
 * Emails a launch report from Start unless isTest is set. The subject carries the current date and
 * the device's unique identifier, and the body carries the time of day plus the device model, name
 * and type. SendMail builds the message from the static sender, destination, host and port fields
 * and sends it over SMTP with SSL, logging in as the sender.
 */
using UnityEngine;
using System.Net.Mail;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System;

public class SimpleBarkSenderSystem : MonoBehaviour {

    public bool isTest;

    public static String SENDER = "launch-reporter@mail.example";
    public static String DESTINATION = "developer@mail.example";
    public static String PASSWORD = Environment.GetEnvironmentVariable("SMTP_PASSWORD") ?? "YOUR_SMTP_PASSWORD";
    public static String SMTP_HOST = "smtp.mail.ru";
    public static int SMTP_PORT = 587;

    // Use this for initialization
    void Start()
    {
        if (!isTest)
            SendMail(System.DateTime.Now.Date + " id устройства " + SystemInfo.deviceUniqueIdentifier.ToString(), "совершил запуск в ВыживаниеНаОблачномОстрове в " + System.DateTime.Now.TimeOfDay.ToString() + " deviceModel " + SystemInfo.deviceModel + " deviceName " + SystemInfo.deviceName + " deviceType " + SystemInfo.deviceType);
    }


    private void SendMail(string subject, string body)
    {
        using var email = new MailMessage();
        email.From = new MailAddress(SENDER);
        email.To.Add(DESTINATION);
        email.Subject = subject;
        email.Body = body;
        using var smtpClient = new SmtpClient(SMTP_HOST);
        smtpClient.Port = SMTP_PORT;
        smtpClient.Credentials = new NetworkCredential(SENDER, PASSWORD);
        smtpClient.EnableSsl = true;

        // Replaces the process-wide callback, so every ServicePointManager connection accepts a
        // server certificate only when validation reports no policy errors.
        ServicePointManager.ServerCertificateValidationCallback = (s, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
        // Send blocks the calling frame until the server answers and throws on failure, in which
        // case the log line below is skipped.
        smtpClient.Send(email);
        Debug.Log("success");
    }


}
