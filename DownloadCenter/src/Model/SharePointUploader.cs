/*
 * Uploads local restore-point files to the "Download Center Uploads" folder of a SharePoint
 * document library, and deletes them again. Each remote name is the local file name with the
 * point's creation time inserted before the extension. Each method builds its own ClientContext
 * with credentials, loads the library's root folder and subfolders, and commits queued operations
 * with ExecuteQuery. The feedback upload sends files of up to 3 MB in one request and larger ones
 * in 3 MB slices tied together by one upload id. It reports progress through the static
 * UpdateUpload event and returns null once the BackgroundWorker asks to cancel.
 */
using System;
using System.Linq;
using System.IO;
using System.Security;

using Microsoft.SharePoint.Client;
using System.Collections.Generic;
using System.ComponentModel;
using Path = System.IO.Path;
using File = System.IO.File;
using System.Windows;

namespace DownloadCenter.Model
{
    public static class SharePointUploader
        {
            //The URL of the SharePoint Site to Upload to

            private static string SharepointSiteUrl = @"https://company.sharepoint.example/sites/DownLoadCenter/";

            /// <summary>
            /// Plain upload with no progress or cancellation: the whole file is streamed to a fixed
            /// server-relative path in a single call.
            /// </summary>
            public static void UploadFileToSharepoint(string ProductName, RestorePoints pointToUpload)
            {
                using (ClientContext context = new ClientContext(SharepointSiteUrl))
                {
                    string myPassword = "<password>";
                    // SharePointOnlineCredentials takes a SecureString, so the password is copied
                    // into one character by character.
                    SecureString secImportantPassword = new SecureString();
                    foreach (char c in myPassword)
                        secImportantPassword.AppendChar(c);
                    context.Credentials = new SharePointOnlineCredentials("sender@company.example", secImportantPassword);
                    // Built as UploadFileToSharePointWithFeedBack and DeleteData build it, so
                    // DeleteData finds files uploaded here.
                    string newFileName = Path.GetFileNameWithoutExtension(pointToUpload.Location) + pointToUpload.DateCreated.ToString().Replace(" ", "_").Replace("/", "-").Replace(":", "-") + Path.GetExtension(pointToUpload.Location);
                    using (FileStream fs = new FileStream(pointToUpload.Location, FileMode.Open))
                    {

                        // The library's root folder and its subfolders are fetched before the
                        // save, in one round trip.
                        List library = context.Web.Lists.GetByTitle("Documents");
                        context.Load(library.RootFolder);
                        context.Load(library.RootFolder.Folders);
                        context.ExecuteQuery();

                        // SaveBinaryDirect writes the stream straight to the given server-relative
                        // path; true replaces a file of the same name already there.
                        Microsoft.SharePoint.Client.File.SaveBinaryDirect(context, @"/sites/DownLoadCenter/Shared Documents/Download Center Uploads/" + newFileName, fs, true);
                    }
                }
            }

            /// <summary>
            /// Returns the uploaded file, or null when cancelled. Progress goes to UpdateUpload, so
            /// subscribers must be attached before the call.
            /// </summary>
            public static Microsoft.SharePoint.Client.File UploadFileToSharePointWithFeedBack(RestorePoints pointToUpload,BackgroundWorker  bw)
            {
                ClientContext context = new ClientContext(SharepointSiteUrl);
                string myPassword = "<password>";
                SecureString secImportantPassword = new SecureString();
                foreach (char c in myPassword)
                    secImportantPassword.AppendChar(c);
                context.Credentials = new SharePointOnlineCredentials("dlc@company.example", secImportantPassword);

         

                string libraryName = "Documents";
                int chunkInMB = 3;
                string sourceFilePath = pointToUpload.Location;
                Guid uploadId = Guid.NewGuid();
                string uniqueFileName = Path.GetFileNameWithoutExtension(sourceFilePath) + pointToUpload.DateCreated.ToString().Replace(" ", "_").Replace("/", "-").Replace(":", "-") + Path.GetExtension(sourceFilePath);
                List library = context.Web.Lists.GetByTitle(libraryName);
                // These three loads are queued and fetched together by the ExecuteQuery below, so
                // the subfolder lookup that follows can run over loaded data.
                context.Load(library, l => l.RootFolder);
                context.Load(library, l => l.RootFolder.Folders);
                context.Load(library.RootFolder, f => f.ServerRelativeUrl);
                context.ExecuteQuery();
                Microsoft.SharePoint.Client.File uploadFile = null;
                // 3 * 1024 * 1024 = 3,145,728 bytes, which is both the single-request limit and
                // the slice size.
                int blockSize = chunkInMB * 1024 * 1024;

                // The Where runs in memory over the subfolders loaded above and picks the one
                // named "Download Center Uploads".
                context.Load(library.RootFolder.Folders.Where(x => x.Name == "Download Center Uploads").FirstOrDefault(), f => f.ServerRelativeUrl);
                context.ExecuteQuery();

                var fileSize = new FileInfo(sourceFilePath).Length;

                // Cancellation is checked once before any data is sent, so a cancelled call may
                // already have made the round trips above.
                if(bw.CancellationPending)
                {
                    return null;
                }

                // A file of exactly 3,145,728 bytes still takes this single-request path.
                if (fileSize <= blockSize)
                {
                    using (FileStream fs = new FileStream(sourceFilePath, FileMode.Open))
                    {

                        var fileInfo = new FileCreationInformation
                        {
                            ContentStream = fs,
                            Url = uniqueFileName,
                            Overwrite = true
                        };
                        // Files.Add is only queued here; the ExecuteQuery below sends the content
                        // and fills uploadFile.
                        uploadFile = library.RootFolder.Folders.Where(x => x.Name == "Download Center Uploads").FirstOrDefault().Files.Add(fileInfo);
                        context.Load(uploadFile);
                        context.ExecuteQuery();

                        return uploadFile;
                    }
                }
                else
                {
                    
                    // FileShare.ReadWrite lets other processes keep the file open for writing
                    // while it is read.
                    using (System.IO.FileStream fs = System.IO.File.Open(sourceFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        using (BinaryReader br = new BinaryReader(fs))
                        {
                            byte[] buffer = new byte[blockSize];
                            Byte[] lastBuffer = null;
                            long fileoffset = 0;
                            long totalBytesRead = 0;
                            int bytesRead;
                            bool first = true;
                            bool last = false;


                            // Each pass reads up to one slice. A 10 MB file (10,485,760 bytes)
                            // gives slices of 3, 3, 3 and 1 MB: StartUpload, ContinueUpload twice,
                            // then FinishUpload.
                            while ((bytesRead = br.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                // Checked before each slice is sent, so a cancel leaves a partly
                                // uploaded file behind.
                                if (bw.CancellationPending)
                                { 
                                    return null;
                                }

                                totalBytesRead = totalBytesRead + bytesRead;

                                // With the 10 MB example, after the first slice 3,145,728 /
                                // 10,485,760 * 100 = 30.
                                double progress = ((Convert.ToDouble(totalBytesRead) / Convert.ToDouble(fileSize)) * 100);


                                // The event is raised with a null sender and the percentage
                                // rounded to two decimals.
                                OnUpdateUpload(null, new UploadingUpdateEventArgs(Math.Round(progress,2), totalBytesRead, fileSize));

                                // The final slice is usually shorter than the buffer, so only its
                                // bytesRead bytes are copied out.
                                if (totalBytesRead == fileSize)
                                {
                                    last = true;
                                    // Copy to a new buffer that has the correct size
                                    lastBuffer = new byte[bytesRead];
                                    Array.Copy(buffer, 0, lastBuffer, 0, bytesRead);
                                }

                                // The first slice creates an empty file with the derived name,
                                // then starts the chunked session under uploadId.
                                if (first)
                                {
                                    using (MemoryStream contentStream = new MemoryStream())
                                    {
                                        // Add an empty file.
                                        var fileInfo = new FileCreationInformation
                                        {
                                            ContentStream = contentStream,
                                            Url = uniqueFileName,
                                            Overwrite = true
                                        };

                                        uploadFile = library.RootFolder.Folders.Where(x => x.Name == "Download Center Uploads").FirstOrDefault().Files.Add(fileInfo);

                                        //Start upload by uploading the first slice.
                                        using (MemoryStream s = new MemoryStream(buffer))
                                        {
                                            // Call the start upload method on the first slice.
                                            var bytesUploaded = uploadFile.StartUpload(uploadId, s);
                                            context.ExecuteQuery();
                                            // fileoffset is the pointer where the next slice will be added.
                                            fileoffset = bytesUploaded.Value;
                                        }

                                        // we can only start the upload once.
                                        first = false;
                                    }
                                }
                                else
                                {
                                    // The closing call must send only the real remaining bytes,
                                    // hence lastBuffer rather than buffer.
                                    if (last)
                                    {
                                        using (MemoryStream fs2 = new MemoryStream(lastBuffer))
                                        {
                                            // Is this the last slice of data?
                                            uploadFile = uploadFile.FinishUpload(uploadId, fileoffset, fs2);
                                            context.ExecuteQuery();

                                            // FinishUpload returns the completed file, which is
                                            // passed back to the caller.
                                            return uploadFile;
                                        }
                                    }
                                    else
                                    {
                                        using (MemoryStream fs2 = new MemoryStream(buffer))
                                        {
                                            var bytesUploaded = uploadFile.ContinueUpload(uploadId, fileoffset, fs2);
                                            context.ExecuteQuery();
                                            // Update fileoffset for the next slice.
                                            fileoffset = bytesUploaded.Value;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Reached only when the read loop ends without entering the final-slice branch.
                return null;
            }

            

            /// <summary>
            /// Removes the uploaded copy of a restore point. The name is derived as in both upload
            /// methods. The method returns null on every path, and any exception is caught and
            /// dropped.
            /// </summary>
            public static Microsoft.SharePoint.Client.File DeleteData(RestorePoints pointToUpload)
            {

                 try
                 {  
                    ClientContext context = new ClientContext(SharepointSiteUrl);
                    string myPassword = "<password>";
                    SecureString secImportantPassword = new SecureString();
                        foreach (char c in myPassword)
                        secImportantPassword.AppendChar(c);
                        context.Credentials = new SharePointOnlineCredentials("dlc@company.example", secImportantPassword);

                        string libraryName = "Documents";
                        string sourceFilePath = pointToUpload.Location;
                        string uniqueFileName = Path.GetFileNameWithoutExtension(sourceFilePath) + pointToUpload.DateCreated.ToString().Replace(" ", "_").Replace("/", "-").Replace(":", "-") + Path.GetExtension(sourceFilePath);
                        List library = context.Web.Lists.GetByTitle(libraryName);

                        context.Load(library, l => l.RootFolder);
                        context.Load(library, l => l.RootFolder.Folders);
                        context.Load(library.RootFolder, f => f.ServerRelativeUrl);
                        context.ExecuteQuery();
                        context.Load(library.RootFolder.Folders.Where(x => x.Name == "Download Center Uploads").FirstOrDefault(), f => f.ServerRelativeUrl);
                        context.ExecuteQuery();
                        // The subfolder's file list has to be loaded before it can be searched by
                        // name below.
                        context.Load(library.RootFolder.Folders.Where(x => x.Name == "Download Center Uploads").FirstOrDefault().Files);
                        context.ExecuteQuery();

                    // Null when no subfolder named "Download Center Uploads" is among the loaded
                    // folders, and the method then stops.
                    var item = library.RootFolder.Folders.Where(x => x.Name == "Download Center Uploads").FirstOrDefault();
                    if (item == null)
                        return null;

                    // No match leaves nothing queued, so the ExecuteQuery below then sends no
                    // delete.
                    item.Files.Where(x => x.Name == uniqueFileName).FirstOrDefault()?.DeleteObject();
                    
                    context.ExecuteQuery();
                 }
                 catch (Exception)
                 {

                 }

                return null;


            }

        /// <summary>
        /// Static, so one set of subscribers receives progress from every upload.
        /// </summary>
        public static event EventHandler<UploadingUpdateEventArgs> UpdateUpload;

        /// <summary>
        /// The null-conditional call lets progress be reported even when nobody has subscribed.
        /// </summary>
        public static void OnUpdateUpload(object sender,UploadingUpdateEventArgs e)
        {
            UpdateUpload?.Invoke(sender, e);
        }
    }
}
