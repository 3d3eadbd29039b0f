// Replacement for the app's content servers and its map upload server (not those servers): a web
// server on 127.0.0.1 that the app reaches as its HTTP proxy (HTTP_PROXY). For each host that the
// code names it serves stubs/content/<host>/<path>; each POST is stored under a folder of its own in
// the uploads folder (its fields as <name>.txt, its files by their names) and answered 200.
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace ContentServer
{
	public static class Server
	{
		public static string contentRoot = FindContent();

		// Serves stubs/content, or the copy of it given.
		public static WebApplication Start(int port, string uploads, string content = null)
		{
			contentRoot = Path.GetFullPath(content ?? contentRoot);
			WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
			builder.Logging.ClearProviders();
			WebApplication app = builder.Build();
			app.Run(context => context.Request.Method == "POST" ? Store(context, uploads) : Serve(context));
			app.Urls.Add("http://127.0.0.1:" + port);
			app.StartAsync().Wait();
			return app;
		}

		static async Task Serve(HttpContext context)
		{
			string file = Path.GetFullPath(Path.Combine(contentRoot, context.Request.Host.Host, context.Request.Path.Value.TrimStart('/')));
			if (!file.StartsWith(contentRoot + Path.DirectorySeparatorChar) || !File.Exists(file)) { context.Response.StatusCode = 404; return; }
			await context.Response.SendFileAsync(file);
		}

		static async Task Store(HttpContext context, string uploads)
		{
			string folder = Path.Combine(uploads, DateTime.UtcNow.ToString("yyyyMMdd-HHmmss-fff") + "-" + Guid.NewGuid().ToString("N").Substring(0, 6));
			Directory.CreateDirectory(folder);
			IFormCollection form = await context.Request.ReadFormAsync();
			foreach (var field in form) await File.WriteAllTextAsync(Path.Combine(folder, field.Key + ".txt"), field.Value.ToString());
			foreach (IFormFile upload in form.Files)
				using (FileStream stored = File.Create(Path.Combine(folder, Path.GetFileName(upload.FileName)))) await upload.CopyToAsync(stored);
			Console.WriteLine("ContentServer: stored the upload to " + context.Request.Host + context.Request.Path + " in " + folder);
			await context.Response.WriteAsync("OK");
		}

		static string FindContent()
		{
			for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
				if (Directory.Exists(Path.Combine(dir.FullName, "stubs", "content"))) return Path.Combine(dir.FullName, "stubs", "content");
			throw new DirectoryNotFoundException("stubs/content");
		}
	}

	public static class Program
	{
		// ContentServer [PORT [UPLOADS_DIR]]
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8089;
			string uploads = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "content-server-uploads"));
			WebApplication app = Server.Start(port, uploads);
			Console.WriteLine("ContentServer: serving " + Server.contentRoot + " on 127.0.0.1:" + port + ", uploads to " + uploads);
			app.WaitForShutdown();
		}
	}
}
