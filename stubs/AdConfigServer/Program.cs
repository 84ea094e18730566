// Stand-in for the ad config server (cnf.adconfig.example): a small HTTP/1.1 server on 127.0.0.1.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

/// <summary>
/// Answers /advertise/getcountry and /advertise/advlist?appid=A&amp;country=C, one request per
/// connection. Reached directly or as an HTTP proxy (absolute URI in the request line).
/// </summary>
public class AdConfigServer
{
    private readonly TcpListener listener;
    private readonly string country;
    private readonly string configDir;
    private Thread thread;
    private volatile bool running;

    public AdConfigServer(int port, string country, string configDir)
    {
        this.country = country;
        this.configDir = configDir;
        listener = new TcpListener(IPAddress.Loopback, port);
    }

    /// <summary>The bound port (known after Start; port 0 picks a free one).</summary>
    public int Port { get; private set; }

    public void Start()
    {
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        running = true;
        thread = new Thread(AcceptLoop) { IsBackground = true };
        thread.Start();
    }

    public void Stop()
    {
        running = false;
        listener.Stop();
    }

    private void AcceptLoop()
    {
        while (running)
        {
            TcpClient client;
            try
            {
                client = listener.AcceptTcpClient();
            }
            catch (Exception)
            {
                return;
            }
            ThreadPool.QueueUserWorkItem(_ => Serve(client));
        }
    }

    private void Serve(TcpClient client)
    {
        using (client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                string requestLine = ReadLine(stream);
                // Skip the headers up to the blank line; a GET has no body.
                string header;
                do { header = ReadLine(stream); } while (!string.IsNullOrEmpty(header));

                string[] parts = (requestLine ?? "").Split(' ');
                string target = parts.Length >= 2 ? parts[1] : "/";
                Answer(stream, target);
            }
            catch (IOException)
            {
            }
        }
    }

    private void Answer(Stream stream, string target)
    {
        // Absolute form (proxy): http://host/path?query; origin form: /path?query.
        Uri uri;
        string path = Uri.TryCreate(new Uri("http://127.0.0.1/"), target, out uri) ? uri.AbsolutePath : "";
        if (path == "/advertise/getcountry")
        {
            Send(stream, 200, "OK", "{\"country_code\": \"" + country + "\"}");
            return;
        }
        if (path == "/advertise/advlist")
        {
            string appid = HttpUtility.ParseQueryString(uri.Query)["appid"];
            if (!string.IsNullOrEmpty(appid) && appid.IndexOfAny(Path.GetInvalidFileNameChars()) < 0)
            {
                string file = Path.Combine(configDir, appid + ".json");
                if (File.Exists(file))
                {
                    Send(stream, 200, "OK", File.ReadAllText(file));
                    return;
                }
            }
        }
        Send(stream, 404, "Not Found", "{\"error\": \"not found\"}");
    }

    private static void Send(Stream stream, int status, string reason, string body)
    {
        byte[] content = Encoding.UTF8.GetBytes(body);
        string head = "HTTP/1.1 " + status + " " + reason + "\r\n"
            + "Content-Type: application/json\r\n"
            + "Content-Length: " + content.Length + "\r\n"
            + "Connection: close\r\n\r\n";
        byte[] headBytes = Encoding.ASCII.GetBytes(head);
        stream.Write(headBytes, 0, headBytes.Length);
        stream.Write(content, 0, content.Length);
        stream.Flush();
    }

    private static string ReadLine(Stream stream)
    {
        var sb = new StringBuilder();
        while (true)
        {
            int b = stream.ReadByte();
            if (b < 0)
                return sb.Length == 0 ? null : sb.ToString();
            if (b == '\n')
                break;
            if (b != '\r')
                sb.Append((char)b);
        }
        return sb.ToString();
    }
}

static class Program
{
    public static void Main(string[] args)
    {
        int port = 8089;
        string country = "US";
        string configs = Path.Combine(AppContext.BaseDirectory, "configs");
        for (int i = 0; i + 1 < args.Length; i++)
        {
            switch (args[i])
            {
                case "--port": port = int.Parse(args[++i]); break;
                case "--country": country = args[++i]; break;
                case "--configs": configs = args[++i]; break;
            }
        }

        var server = new AdConfigServer(port, country, configs);
        server.Start();
        Console.WriteLine("ad config server on 127.0.0.1:" + server.Port);
        // Runs until the process is killed.
        new ManualResetEvent(false).WaitOne();
    }
}
