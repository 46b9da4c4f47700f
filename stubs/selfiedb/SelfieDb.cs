// Stand-in for the photo list server: answers a GET for /selfie/selfiedb.php with the list in
// selfiedb.txt and 404 for anything else, on the port given (8080 when none). The app's fixed URL
// reaches it through http_proxy=http://127.0.0.1:PORT.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

public static class SelfieDb
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        Serve(port);
        Console.WriteLine("selfiedb: listening on port " + port);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Answers requests in the background until the listener is stopped.</summary>
    public static HttpListener Serve(int port)
    {
        var listener = new HttpListener();
        // Any host name: proxied requests carry the app's own host.
        listener.Prefixes.Add("http://+:" + port + "/");
        listener.Start();
        Task.Run(() =>
        {
            while (listener.IsListening)
            {
                try { Answer(listener.GetContext()); }
                catch (HttpListenerException) { }
                catch (ObjectDisposedException) { }
            }
        });
        return listener;
    }

    static void Answer(HttpListenerContext context)
    {
        var response = context.Response;
        if (context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath == "/selfie/selfiedb.php")
            response.OutputStream.Write(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "selfiedb.txt")));
        else
            response.StatusCode = 404;
        response.Close();
    }
}
