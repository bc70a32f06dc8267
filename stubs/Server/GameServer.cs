// Stand-in for the game's servers (the parameter file, the ad and settings file, the share text): a
// plain file server on 127.0.0.1. A request is answered with the file of the folder whose name, less
// its extension, is the last part of the address less its own (…/params.php → params.xml).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public sealed class GameServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly string folder;

    public int Port { get; private set; }
    public string Address { get { return "http://127.0.0.1:" + Port; } }

    /// <summary>The folder of the served files: ServerFiles beside the program, else stubs/Server/files.</summary>
    public static string DefaultFolder { get { return UnityEngine.Resources.Beside("ServerFiles", Path.Combine("stubs", "Server", "files")); } }

    public GameServer(string folder)
    {
        this.folder = folder;
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        listener.Prefixes.Add(Address + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = listener.GetContext(); }
            catch (Exception) { return; }
            try { Answer(ctx); }
            catch (Exception e)
            {
                ctx.Response.StatusCode = 500;
                ctx.Response.StatusDescription = e.Message;
                ctx.Response.Close();
            }
        }
    }

    void Answer(HttpListenerContext ctx)
    {
        var wanted = Path.GetFileNameWithoutExtension(ctx.Request.Url.AbsolutePath);
        var file = Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == wanted);
        var body = file == null ? Encoding.UTF8.GetBytes("not found") : File.ReadAllBytes(file);
        ctx.Response.StatusCode = file == null ? 404 : 200;
        ctx.Response.ContentType = file != null && file.EndsWith(".xml") ? "text/xml; charset=utf-8" : "text/plain; charset=utf-8";
        ctx.Response.ContentLength64 = body.Length;
        ctx.Response.OutputStream.Write(body, 0, body.Length);
        ctx.Response.Close();
    }

    public void Dispose()
    {
        try { listener.Stop(); listener.Close(); } catch (Exception) { }
    }
}
