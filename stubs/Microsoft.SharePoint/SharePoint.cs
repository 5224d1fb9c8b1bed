// Stand-in for SharePoint's server object model: it keeps sites as folders on this machine.
// SHAREPOINT_ROOT names the folder that stands for the server (unset: %TEMP%\SharePoint);
// the site http://host/path is the folder <root>/host/path, its document libraries are its sub-folders.
using System;
using System.IO;

namespace Microsoft.SharePoint
{
    public class SPSite : IDisposable
    {
        string path;

        public SPSite(string url)
        {
            Uri uri = new Uri(url);
            string root = Environment.GetEnvironmentVariable("SHAREPOINT_ROOT");
            if (String.IsNullOrEmpty(root))
            {
                root = Path.Combine(Path.GetTempPath(), "SharePoint");
            }
            path = Path.Combine(root, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath).Trim('/'));
            if (!Directory.Exists(path))
            {
                throw new FileNotFoundException("The site " + url + " could not be found.");
            }
        }

        public SPWeb OpenWeb()
        {
            return new SPWeb(path);
        }

        // nothing to release
        public void Dispose()
        {
        }
    }

    public class SPWeb
    {
        string path;

        internal SPWeb(string path)
        {
            this.path = path;
        }

        // the site's document libraries
        public SPFolderCollection Folders
        {
            get { return new SPFolder(path).SubFolders; }
        }
    }

    public class SPFolderCollection
    {
        internal SPFolderCollection(SPFolder folder)
        {
            Folder = folder;
        }

        // the folder whose sub-folders this collection holds
        public SPFolder Folder { get; private set; }

        public SPFolder this[string name]
        {
            get
            {
                string path = String.IsNullOrEmpty(name) ? null : Path.Combine(Folder.Path, name);
                if (path == null || !Directory.Exists(path))
                {
                    throw new ArgumentException("No folder named '" + name + "' in " + Folder.Path + ".");
                }
                return new SPFolder(path);
            }
        }

        // creates the sub-folder, or reuses the one already there
        public SPFolder Add(string name)
        {
            return new SPFolder(Directory.CreateDirectory(Path.Combine(Folder.Path, name)).FullName);
        }
    }

    public class SPFolder
    {
        internal SPFolder(string path)
        {
            Path = path;
        }

        internal string Path { get; private set; }

        public SPFolderCollection SubFolders
        {
            get { return new SPFolderCollection(this); }
        }

        public SPFileCollection Files
        {
            get { return new SPFileCollection(this); }
        }

        // no properties are kept, so nothing is left to save
        public void Update()
        {
        }
    }

    public class SPFileCollection
    {
        SPFolder folder;

        internal SPFileCollection(SPFolder folder)
        {
            this.folder = folder;
        }

        public SPFile Add(string name, Stream data, bool overwrite)
        {
            string path = Path.Combine(folder.Path, name);
            if (!overwrite && File.Exists(path))
            {
                throw new IOException("The file " + path + " already exists.");
            }
            using (FileStream file = File.Create(path))
            {
                data.CopyTo(file);
            }
            // This stub returns an empty SPFile that holds nothing about the stored file, unlike
            // SharePoint, whose returned SPFile describes the file just added.
            return new SPFile();
        }
    }

    public class SPFile
    {
        // no properties are kept, so nothing is left to save
        public void Update()
        {
        }
    }
}
