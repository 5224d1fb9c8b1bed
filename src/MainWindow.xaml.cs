using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Microsoft.SharePoint;
using System.IO;

namespace SharePoint
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        // ===========================
        // CLASS VARIABLES
        // ===========================
        string localPath = "";
        string documentLibraryName = "";
        string sharePointSite = "";
        SPWeb oWeb = null;


        // ===========================
        // CONSTRUCTOR
        // ===========================
        public MainWindow()
        {
            InitializeComponent();
        }

        // when user clicks to browse for the local current document folder
        // open a browser window for the user to select a path
        private void btnLP_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
            System.Windows.Forms.DialogResult result = fbd.ShowDialog();

            if (result.Equals(System.Windows.Forms.DialogResult.OK))
            {
                txtLocalPath.Text = fbd.SelectedPath;
            }


        }

        // When a user clicks Upload, we take the local path,
        // recursively walk through all the directories and create SharePoint Document Folders & Files
        // In the end, we have the Remote Path in SharePoint Matching the local path.
        private void btnUpload_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                localPath = txtLocalPath.Text;
                sharePointSite = txtServerURL.Text;
                documentLibraryName = txtLibrary.Text;

                //instantiate the SharePoint object, open the web portal
                using (SPSite oSite = new SPSite(sharePointSite))
                {
                    oWeb = oSite.OpenWeb();

                    //recurse through the local path, make remote directories and upload files to Document Folder
                    CreateDirectories(localPath, oWeb.Folders[documentLibraryName].SubFolders);

                }

            }
            catch (Exception ex)
            {
                // Any failure stops the walk; files and folders created before it stay in
                // SharePoint.
                System.Windows.MessageBox.Show("Error:" + ex.Message);
            }
        }

        private void CreateDirectories(string path, SPFolderCollection oFolderCollection)
        {
            // Files of this level are uploaded before any subdirectory is walked.
            foreach (FileInfo file in new DirectoryInfo(path)
                                          .GetFiles())
            {
                using (FileStream fileData = File.OpenRead(file.FullName))
                {
                    // Overwrite is true, so a file already in the target folder with the same name
                    // is replaced. Files go into the folder that owns this collection, not into
                    // one of its subfolders.
                    SPFile oSPFile = oFolderCollection.Folder.Files.Add(file.Name, fileData, true);
                    oSPFile.Update();
                }
            }

            foreach (DirectoryInfo dir in new DirectoryInfo(path)
                                            .GetDirectories())
            {
                // Takes the text after the last backslash, so "C:\Docs\Reports" gives "Reports".
                string folderName = dir.FullName.Split('\\')[dir.FullName.Split('\\').Length - 1];
           
                SPFolder newFolder = oFolderCollection.Add(folderName);
                newFolder.Update();

                // Passing the new folder's SubFolders makes the next level's files land inside
                // newFolder, so the remote tree mirrors the local one.
                CreateDirectories(dir.FullName, newFolder.SubFolders);
            }

        }
    }
}
