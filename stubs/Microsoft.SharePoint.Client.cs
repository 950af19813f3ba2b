// Stand-in for Microsoft.SharePoint.Client, the SharePoint Online client; the service and its
// sign-in can't be had here. Only the members the program calls. Local folders under the
// system temp folder stand for the site: a library's folder is a folder, and the work is done
// at once, so Load and ExecuteQuery have nothing left to do. Credentials are only kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Security;

namespace Microsoft.SharePoint.Client
{
    public class ClientContext : IDisposable
    {
        private readonly string hostFolder;

        public ClientContext(string webFullUrl)
        {
            Uri webUri = new Uri(webFullUrl);
            hostFolder = Path.Combine(Path.GetTempPath(), "SharePoint", webUri.Host);
            Web = new Web(this, webUri.AbsolutePath.TrimEnd('/'));
        }

        public ICredentials Credentials { get; set; }

        public Web Web { get; }

        /// <summary>
        /// Unlike the real client, where reading a property such as Folder.Name or
        /// ServerRelativeUrl throws until it has been loaded and the query run, every property here
        /// is worked out from the path when it is read, so a missing Load goes unnoticed.
        /// </summary>
        public void Load<T>(T clientObject, params Expression<Func<T, object>>[] retrievals)
        {
        }

        public void ExecuteQuery()
        {
        }

        public void Dispose()
        {
        }

        internal string LocalPath(string serverRelativeUrl)
        {
            return Path.Combine(hostFolder, serverRelativeUrl.Trim('/').Replace('/', Path.DirectorySeparatorChar));
        }
    }

    public class SharePointOnlineCredentials : ICredentials
    {
        private readonly string username;
        private readonly SecureString password;

        public SharePointOnlineCredentials(string username, SecureString password)
        {
            this.username = username;
            this.password = password;
        }

        public NetworkCredential GetCredential(Uri uri, string authType)
        {
            return new NetworkCredential(username, password);
        }
    }

    public class Web
    {
        internal Web(ClientContext context, string serverRelativeUrl)
        {
            Lists = new ListCollection(context, serverRelativeUrl);
        }

        public ListCollection Lists { get; }
    }

    public class ListCollection
    {
        private readonly ClientContext context;
        private readonly string webUrl;

        internal ListCollection(ClientContext context, string webUrl)
        {
            this.context = context;
            this.webUrl = webUrl;
        }

        public List GetByTitle(string title)
        {
            // As on a site, the default library titled "Documents" lives at "Shared Documents".
            return new List(new Folder(context, webUrl + "/" + (title == "Documents" ? "Shared Documents" : title)));
        }
    }

    public class List
    {
        internal List(Folder rootFolder)
        {
            RootFolder = rootFolder;
        }

        public Folder RootFolder { get; }
    }

    public class Folder
    {
        internal Folder(ClientContext context, string serverRelativeUrl)
        {
            Context = context;
            ServerRelativeUrl = serverRelativeUrl;
            Folders = new FolderCollection(this);
            Files = new FileCollection(this);
        }

        public string Name => ServerRelativeUrl.Substring(ServerRelativeUrl.LastIndexOf('/') + 1);

        public string ServerRelativeUrl { get; }

        public FolderCollection Folders { get; }

        public FileCollection Files { get; }

        internal ClientContext Context { get; }

        internal string LocalPath => Context.LocalPath(ServerRelativeUrl);
    }

    public class FolderCollection : IEnumerable<Folder>
    {
        private readonly Folder parent;

        internal FolderCollection(Folder parent)
        {
            this.parent = parent;
        }

        public IEnumerator<Folder> GetEnumerator()
        {
            if (!Directory.Exists(parent.LocalPath))
            {
                return Enumerable.Empty<Folder>().GetEnumerator();
            }
            return Directory.GetDirectories(parent.LocalPath)
                .Select(d => new Folder(parent.Context, parent.ServerRelativeUrl + "/" + Path.GetFileName(d)))
                .GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class FileCollection : IEnumerable<File>
    {
        private readonly Folder parent;

        internal FileCollection(Folder parent)
        {
            this.parent = parent;
        }

        public File Add(FileCreationInformation parameters)
        {
            File file = new File(parent.Context, parent.ServerRelativeUrl + "/" + parameters.Url);
            file.Write(parameters.ContentStream, parameters.Overwrite);
            return file;
        }

        public IEnumerator<File> GetEnumerator()
        {
            if (!Directory.Exists(parent.LocalPath))
            {
                return Enumerable.Empty<File>().GetEnumerator();
            }
            return Directory.GetFiles(parent.LocalPath)
                .Select(f => new File(parent.Context, parent.ServerRelativeUrl + "/" + Path.GetFileName(f)))
                .GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class FileCreationInformation
    {
        public Stream ContentStream { get; set; }

        public string Url { get; set; }

        public bool Overwrite { get; set; }
    }

    public class ClientResult<T>
    {
        internal ClientResult(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }

    public class File
    {
        private readonly string localPath;

        internal File(ClientContext context, string serverRelativeUrl)
        {
            localPath = context.LocalPath(serverRelativeUrl);
        }

        public string Name => Path.GetFileName(localPath);

        public static void SaveBinaryDirect(ClientContext context, string serverRelativeUrl, Stream stream, bool overwriteIfExists)
        {
            new File(context, serverRelativeUrl).Write(stream, overwriteIfExists);
        }

        /// <summary>
        /// Here uploadId is ignored, and so is fileOffset in the next two methods: each chunk is
        /// appended to the end of the local file, and Value is the new length at once. The real
        /// client ties chunks to the upload session named by the id and gives Value only after
        /// ExecuteQuery.
        /// </summary>
        public ClientResult<long> StartUpload(Guid uploadId, Stream stream)
        {
            return new ClientResult<long>(Append(stream));
        }

        public ClientResult<long> ContinueUpload(Guid uploadId, long fileOffset, Stream stream)
        {
            return new ClientResult<long>(Append(stream));
        }

        public File FinishUpload(Guid uploadId, long fileOffset, Stream stream)
        {
            Append(stream);
            return this;
        }

        public void DeleteObject()
        {
            System.IO.File.Delete(localPath);
        }

        internal void Write(Stream stream, bool overwrite)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(localPath));
            using (FileStream target = new FileStream(localPath, overwrite ? FileMode.Create : FileMode.CreateNew))
            {
                stream.CopyTo(target);
            }
        }

        private long Append(Stream stream)
        {
            using (FileStream target = new FileStream(localPath, FileMode.Append))
            {
                stream.CopyTo(target);
                return target.Length;
            }
        }
    }
}
