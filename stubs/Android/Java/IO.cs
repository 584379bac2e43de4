// A stand-in for the Android host: `Java.IO` files and streams over .NET's (the app's folders and the
// device's shared storage are real folders under the machine's temporary folder).
using System.IO;
using System.Linq;

namespace Java.IO
{
	public class IOException : Java.Lang.Exception
	{
		public IOException(string message) : base(message) { }
	}

	public class FileNotFoundException : IOException
	{
		public FileNotFoundException(string message) : base(message) { }
	}

	public class File : Java.Lang.Object
	{
		public File(string path) { AbsolutePath = Path.GetFullPath(OnDevice(path)); }

		/// <summary>A path on the device's shared storage (/storage/..., /internal/...) as a real one under the app's folders.</summary>
		static string OnDevice(string path)
		{
			if (!path.StartsWith("/storage/") && !path.StartsWith("/internal/"))
				return path;
			var real = Path.Combine(Path.GetTempPath(), "mivalin-standin", "device", path.TrimStart('/'));
			Directory.CreateDirectory(Path.GetDirectoryName(real));
			return real;
		}

		/// <summary>The app's folder of this name (created when first asked for).</summary>
		internal static File Folder(string name) =>
			new File(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "mivalin-standin", name)).FullName);

		public string AbsolutePath { get; }

		public File[] ListFiles() =>
			Directory.Exists(AbsolutePath) ? Directory.GetFileSystemEntries(AbsolutePath).Select(p => new File(p)).ToArray() : null;

		public bool Delete()
		{
			if (System.IO.File.Exists(AbsolutePath))
				System.IO.File.Delete(AbsolutePath);
			else if (Directory.Exists(AbsolutePath) && !Directory.EnumerateFileSystemEntries(AbsolutePath).Any())
				Directory.Delete(AbsolutePath);
			else
				return false;
			return true;
		}
	}

	public abstract class InputStream : Java.Lang.Object
	{
		/// <summary>Reads into the buffer; the number of bytes read, or -1 at the end.</summary>
		public abstract int Read(byte[] buffer);
		public abstract void Close();
	}

	public class BufferedInputStream : InputStream
	{
		readonly Stream stream;

		public BufferedInputStream(Stream stream, int size) { this.stream = new BufferedStream(stream, size); }

		public override int Read(byte[] buffer)
		{
			int n = stream.Read(buffer, 0, buffer.Length);
			return n == 0 && buffer.Length > 0 ? -1 : n;
		}

		public override void Close() { stream.Dispose(); }
	}

	public abstract class OutputStream : Java.Lang.Object
	{
		public abstract void Write(byte[] buffer, int offset, int count);
		public abstract void Flush();
		public abstract void Close();
	}

	public class FileOutputStream : OutputStream
	{
		readonly FileStream stream;

		public FileOutputStream(string name)
		{
			try
			{
				stream = new FileStream(new File(name).AbsolutePath, FileMode.Create, FileAccess.Write);
			}
			catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException)
			{
				throw new FileNotFoundException(name + ": " + e.Message);
			}
		}

		public override void Write(byte[] buffer, int offset, int count) { stream.Write(buffer, offset, count); }
		public override void Flush() { stream.Flush(); }
		public override void Close() { stream.Dispose(); }
	}
}
