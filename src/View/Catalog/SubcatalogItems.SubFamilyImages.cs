/*
 * Fills in missing image bytes for catalog sub-family rows and their child-table rows by
 * downloading each image over SFTP and saving it back through the two data objects.
 * SubFamilyImageData opens one SFTP connection, moves into App.SFTPDir, and then picks a branch
 * from its FamilyName argument. Each branch walks the sub-family rows first and the child-table
 * rows second, selecting rows by the page's FamilyNameTemp field, except for the FDP sub-family
 * pass, which uses its own literal. A row is fetched only when its image path is non-blank, it has
 * no stored bytes yet and the file exists on the server, and each fetched row is written back at
 * once. Any exception ends the pass and is sent to the application error log rather than to the
 * caller.
 */
using System;
using System.Linq;
using System.IO;
using Renci.SshNet;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Reflection;

namespace CyleRa.View.Catalog
{
    public partial class SubcatalogItems : ContentPage
    {
        /// <summary>
        /// FamilyName only decides which branch runs, and the comparisons are ordinal and
        /// case-sensitive, so "controlgear" or null matches none of the nine names. The rows
        /// themselves are chosen by FamilyNameTemp, so the caller has to set that field before
        /// calling. For an unmatched name the method still connects, changes directory and
        /// disconnects, and it downloads nothing. It returns nothing: its only result is the set of
        /// rows whose byte columns it fills and saves.
        /// </summary>
        public void SubFamilyImageData(string FamilyName)
        {
            // A single try covers connecting, every download and every row update. The first
            // exception abandons all remaining rows in both passes, and nothing retries them
            // within this call.
            try
            {
                // One 2048-byte buffer is allocated per call and shared by every copy loop in
                // every branch, so no loop allocates its own.
                var buffer = new byte[2048];
                // Host, port, user name and password all come from App, and each call builds its
                // own client. The using block disposes the client on both the normal path and the
                // exception path.
                using (var sftpClient = new SftpClient(App.FtpBaseUrl, App.SFTPport, App.ftpServerUserName, App.ftpServerUserPassword))
                {
                    // The handler is attached before Connect because the host-key event is raised
                    // during the connection handshake.
                    sftpClient.HostKeyReceived += App.CheckSFTPHostKey;
                    // A failed connect throws straight to the catch, so an unreachable server, or one
                    // whose host key is not App.SFTPHostKey, leaves every image column as it was.
                    sftpClient.Connect();
                    // Every image path checked or downloaded below is used as given, so relative
                    // paths resolve against this directory. If the directory cannot be entered,
                    // the call throws to the catch before any row is read.
                    sftpClient.ChangeDirectory(App.SFTPDir);

                    // Each of the nine branches runs the same two passes over the same two data
                    // objects. The passes differ only in which family value filters the rows and,
                    // for Agri Products, in the order of the guard checks.
                    if (FamilyName == "Controlgear")
                    {
                        // The whole sub-family list is fetched and then filtered in memory. ToList
                        // takes a snapshot, so calling UpdateProductSubFamily inside the loop does
                        // not change the sequence being enumerated.
                        var objSubProductFamilyList = objSubProductFamily.GetProductSubFamilyList().Where(s => s.FamilyName == FamilyNameTemp).ToList();
                        // When no sub-family row matches FamilyNameTemp, the loop is skipped and
                        // control goes straight to the child-table pass.
                        if (objSubProductFamilyList != null && objSubProductFamilyList.Count() > 0)
                        {
                            foreach (var SubProductFamily in objSubProductFamilyList)
                            {
                                // This compares the same field against the same value as the Where
                                // above, so every row in the list passes it.
                                if (SubProductFamily.FamilyName == FamilyNameTemp)
                                {
                                    // The two local checks run before Exists, so the server round
                                    // trip happens only for rows that still need bytes. For
                                    // example, with 10 matching rows of which 7 already hold
                                    // bytes, at most 3 Exists calls are made. A stored empty array
                                    // counts as non-null, so such a row is never fetched again.
                                    if (!String.IsNullOrWhiteSpace(SubProductFamily.SubFamilyImagURL) && SubProductFamily.SubFamilyImagURLInByte == null && sftpClient.Exists(SubProductFamily.SubFamilyImagURL))
                                    {
                                        // Each image gets a fresh MemoryStream, which keeps one
                                        // file's bytes apart from the next file's.
                                        using (MemoryStream os = new MemoryStream())
                                        {
                                            // DownloadFile writes the whole remote file into the
                                            // stream. A read or transfer failure throws to the
                                            // catch, leaving this row and all later rows
                                            // unchanged.
                                            sftpClient.DownloadFile(SubProductFamily.SubFamilyImagURL, os);
                                            int bytesRead;
                                            while ((bytesRead = os.Read(buffer, 0, buffer.Length)) > 0)
                                            {
                                                os.Write(buffer, 0, bytesRead);
                                            }
                                            // ToArray copies the entire contents of the stream
                                            // whatever its current position, so the array holds
                                            // the full downloaded file.
                                            SubProductFamily.SubFamilyImagURLInByte = os.ToArray();
                                            // Each row is saved as soon as its bytes arrive, not
                                            // after the loop ends. If the 4th of 6 downloads
                                            // fails, rows 1 to 3 keep their images, and the next
                                            // call skips them because their bytes are no longer
                                            // null.
                                            objSubProductFamily.UpdateProductSubFamily(SubProductFamily);
                                        }
                                    }
                                }
                            }
                        }
                        // The child-table pass runs even when the sub-family pass found or fetched
                        // nothing. It filters on the same FamilyNameTemp value and follows the
                        // same snapshot-then-update pattern.
                        var objFamilyChildTableList = objSubFamilyChildTableDB.GetSubFamilyChildTableList().Where(s => s.FamilyName == FamilyNameTemp).ToList();
                        if (objFamilyChildTableList != null && objFamilyChildTableList.Count() > 0)
                        {
                            // Each child row is handled alone, so a row without a path or without
                            // a server file is skipped without affecting its siblings.
                            foreach (var SubFamilyChildTable in objFamilyChildTableList)
                            {
                                if (SubFamilyChildTable.FamilyName == FamilyNameTemp)
                                {
                                    // This is the same guard as the sub-family pass applied to the
                                    // child fields. Local null and blank checks come first, and
                                    // the Exists round trip comes last.
                                    if (!String.IsNullOrWhiteSpace(SubFamilyChildTable.SubFamilyChildImageURL) && SubFamilyChildTable.SubFamilyChildImagURLInByte == null && sftpClient.Exists(SubFamilyChildTable.SubFamilyChildImageURL))
                                    {
                                        using (MemoryStream os = new MemoryStream())
                                        {
                                            // This pass reuses the connection opened above, so no
                                            // child download reconnects or changes directory
                                            // again.
                                            sftpClient.DownloadFile(SubFamilyChildTable.SubFamilyChildImageURL, os);
                                            int bytesRead;
                                            while ((bytesRead = os.Read(buffer, 0, buffer.Length)) > 0)
                                            {
                                                os.Write(buffer, 0, bytesRead);
                                            }
                                            // As in the sub-family pass, ToArray returns the whole
                                            // downloaded file whatever the stream position is.
                                            SubFamilyChildTable.SubFamilyChildImagURLInByte = os.ToArray();
                                            // The child row is written back right away, so it is
                                            // treated as already fetched on any later call.
                                            objSubFamilyChildTableDB.UpdateSubFamilyChildTable(SubFamilyChildTable);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (FamilyName == "Powergear")
                    {
                        // This branch follows the Controlgear steps exactly. Because it filters on
                        // FamilyNameTemp rather than on the literal it just tested, the rows it
                        // fetches depend only on that field.
                        var objSubProductFamilyList = objSubProductFamily.GetProductSubFamilyList().Where(s => s.FamilyName == FamilyNameTemp).ToList();
                        if (objSubProductFamilyList != null && objSubProductFamilyList.Count() > 0)
                        {
                            foreach (var SubProductFamily in objSubProductFamilyList)
                            {
                                if (SubProductFamily.FamilyName == FamilyNameTemp)
                                {
                                    // A row whose path is whitespace, such as "  ", is skipped
                                    // without any server call, just like a null or empty path.
                                    if (!String.IsNullOrWhiteSpace(SubProductFamily.SubFamilyImagURL) && SubProductFamily.SubFamilyImagURLInByte == null && sftpClient.Exists(SubProductFamily.SubFamilyImagURL))
                                    {
                                        using (MemoryStream os = new MemoryStream())
                                        {
                                            // A missing file has already been ruled out by Exists,
                                            // so an exception here points to a transfer or
                                            // permission problem, which the catch logs.
                                            sftpClient.DownloadFile(SubProductFamily.SubFamilyImagURL, os);
                                            int bytesRead;
                                            while ((bytesRead = os.Read(buffer, 0, buffer.Length)) > 0)
                                            {
                                                os.Write(buffer, 0, bytesRead);
                                            }
                                            SubProductFamily.SubFamilyImagURLInByte = os.ToArray();
                                            // The row is saved right after its bytes are set,
                                            // before the next row is considered.
                                            objSubProductFamily.UpdateProductSubFamily(SubProductFamily);
                                        }
                                    }
                                }
                            }
                        }
                        // Child rows are read after all sub-family downloads for this family have
                        // been saved.
                        var objFamilyChildTableList = objSubFamilyChildTableDB.GetSubFamilyChildTableList().Where(s => s.FamilyName == FamilyNameTemp).ToList();
                        if (objFamilyChildTableList != null && objFamilyChildTableList.Count() > 0)
                        {
                            foreach (var SubFamilyChildTable in objFamilyChildTableList)
                            {
                                if (SubFamilyChildTable.FamilyName == FamilyNameTemp)
                                {
                                    // The child byte column must still be null, so rerunning this
                                    // branch fetches only child images that are still missing.
                                    if (!String.IsNullOrWhiteSpace(SubFamilyChildTable.SubFamilyChildImageURL) && SubFamilyChildTable.SubFamilyChildImagURLInByte == null && sftpClient.Exists(SubFamilyChildTable.SubFamilyChildImageURL))
                                    {
                                        using (MemoryStream os = new MemoryStream())
                                        {
                                            sftpClient.DownloadFile(SubFamilyChildTable.SubFamilyChildImageURL, os);
                                            int bytesRead;
                                            while ((bytesRead = os.Read(buffer, 0, buffer.Length)) > 0)
                                            {
                                                os.Write(buffer, 0, bytesRead);
                                            }
                                            SubFamilyChildTable.SubFamilyChildImagURLInByte = os.ToArray();
                                            // Each child save stands alone, so an exception on a
                                            // later row does not undo this one.
                                            objSubFamilyChildTableDB.UpdateSubFamilyChildTable(SubFamilyChildTable);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (FamilyName == "PQS")
                    {
                        // PQS follows the same two passes, filtered on FamilyNameTemp.
                        var objSubProductFamilyList = objSubProductFamily.GetProductSubFamilyList().Where(s => s.FamilyName == FamilyNameTemp).ToList();
                        if (objSubProductFamilyList != null && objSubProductFamilyList.Count() > 0)
                        {
                            foreach (var SubProductFamily in objSubProductFamilyList)
                            {
                                if (SubProductFamily.FamilyName == FamilyNameTemp)
                                {
                                    // Exists is the last operand, so it runs only after both local
                                    // checks pass.
                                    if (!String.IsNullOrWhiteSpace(SubProductFamily.SubFamilyImagURL) && SubProductFamily.SubFamilyImagURLInByte == null && sftpClient.Exists(SubProductFamily.SubFamilyImagURL))
                                    {
                                        using (MemoryStream os = new MemoryStream())
                                        {
                                            sftpClient.DownloadFile(SubProductFamily.SubFamilyImagURL, os);
                                            int bytesRead;
                                            while ((bytesRead = os.Read(buffer, 0, buffer.Length)) > 0)
                                            {
                                                os.Write(buffer, 0, bytesRead);
                                            }
                                            SubProductFamily.SubFamilyImagURLInByte = os.ToArray();
                                            // Each saved sub-family row is skipped on every later
                                            // call because its bytes are now set.
                                            objSubProductFamily.UpdateProductSubFamily(SubProductFamily);
                                        }
                                    }
                                }
                            }
                        }
                        // The child pass always follows the sub-family pass inside this branch,
                        // whatever that pass did.
                        var objFamilyChildTableList = objSubFamilyChildTableDB.GetSubFamilyChildTableList().Where(s => s.FamilyName == FamilyNameTemp).ToList();
                        if (objFamilyChildTableList != null && objFamilyChildTableList.Count() > 0)
                        {
                            foreach (var SubFamilyChildTable in objFamilyChildTableList)
                            {
                                if (SubFamilyChildTable.FamilyName == FamilyNameTemp)
                                {
                                    // The same three-part guard is applied to the child path and
                                    // child bytes.
                                    if (!String.IsNullOrWhiteSpace(SubFamilyChildTable.SubFamilyChildImageURL) && SubFamilyChildTable.SubFamilyChildImagURLInByte == null && sftpClient.Exists(SubFamilyChildTable.SubFamilyChildImageURL))
                                    {
                                        using (MemoryStream os = new MemoryStream())
                                        {
                                            sftpClient.DownloadFile(SubFamilyChildTable.SubFamilyChildImageURL, os);
                                            int bytesRead;
                                            while ((bytesRead = os.Read(buffer, 0, buffer.Length)) > 0)
                                            {
                                                os.Write(buffer, 0, bytesRead);
                                            }
                                            SubFamilyChildTable.SubFamilyChildImagURLInByte = os.ToArray();
                                            // Each child row is persisted as soon as its image is
                                            // read.
                                            objSubFamilyChildTableDB.UpdateSubFamilyChildTable(SubFamilyChildTable);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (FamilyName == "Agri Products")
                    {
                        // Agri Products filters on FamilyNameTemp like most branches.
                        var objSubProductFamilyList = objSubProductFamily.GetProductSubFamilyList().Where(s => s.FamilyName == FamilyNameTemp).ToList();
                        if (objSubProductFamilyList != null && objSubProductFamilyList.Count() > 0)
                        {
                            foreach (var SubProductFamily in objSubProductFamilyList)
                            {
                                if (SubProductFamily.FamilyName == FamilyNameTemp)
                                {
                                    // The null-bytes test comes before the blank-path test here.
                                    // Both are local and joined by &&, so the outcome is the same
                                    // as in the other branches, and Exists still runs last.
                                    if (SubProductFamily.SubFamilyImagURLInByte == null && !String.IsNullOrWhiteSpace(SubProductFamily.SubFamilyImagURL) && sftpClient.Exists(SubProductFamily.SubFamilyImagURL))
                                    {
                                        using (MemoryStream os = new MemoryStream())
                                        {
                                            sftpClient.DownloadFile(SubProductFamily.SubFamilyImagURL, os);
                                            int bytesRead;
                                            while ((bytesRead = os.Read(buffer, 0, buffer.Length)) > 0)
                                            {
                                                os.Write(buffer, 0, bytesRead);
                                            }
                                            SubProductFamily.SubFamilyImagURLInByte = os.ToArray();
                                            // The update happens inside the using block, after
                                            // ToArray has copied the bytes out of the stream.
                                            objSubProductFamily.UpdateProductSubFamily(SubProductFamily);
                                        }
                                    }
                                }
                            }
                        }
                        // The child pass is unchanged from the other branches and filters on
                        // FamilyNameTemp.
                        var objFamilyChildTableList = objSubFamilyChildTableDB.GetSubFamilyChildTableList().Where(s => s.FamilyName == FamilyNameTemp).ToList();
                        if (objFamilyChildTableList != null && objFamilyChildTableList.Count() > 0)
                        {
                            foreach (var SubFamilyChildTable in objFamilyChildTableList)
                            {
                                if (SubFamilyChildTable.FamilyName == FamilyNameTemp)
                                {
                                    // Child rows keep the blank-path-first order, unlike the
                                    // sub-family check just above.
                                    if (!String.IsNullOrWhiteSpace(SubFamilyChildTable.SubFamilyChildImageURL) && SubFamilyChildTable.SubFamilyChildImagURLInByte == null && sftpClient.Exists(SubFamilyChildTable.SubFamilyChildImageURL))
                                    {
                                        using (MemoryStream os = new MemoryStream())
                                        {
                                            sftpClient.DownloadFile(SubFamilyChildTable.SubFamilyChildImageURL, os);
                                            int bytesRead;
                                            while ((bytesRead = os.Read(buffer, 0, buffer.Length)) > 0)
                                            {
                                                os.Write(buffer, 0, bytesRead);
                                            }
                                            SubFamilyChildTable.SubFamilyChildImagURLInByte = os.ToArray();
                                            // Each child row is saved one at a time, which leaves
                                            // earlier rows intact if a later download throws.
                                            objSubFamilyChildTableDB.UpdateSubFamilyChildTable(SubFamilyChildTable);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (FamilyName == "Panel Accessories")
                    {
                        // The list is filtered on FamilyNameTemp, but the loop below compares each
                        // row with the literal "Panel Accessories".
                        var objSubProductFamilyList = objSubProductFamily.GetProductSubFamilyList().Where(s => s.FamilyName == FamilyNameTemp).ToList();
                        if (objSubProductFamilyList != null && objSubProductFamilyList.Count() > 0)
                        {
                            foreach (var SubProductFamily in objSubProductFamilyList)
                            {
                                // A row gets here only if its FamilyName equals FamilyNameTemp and
                                // it passes only if that value is "Panel Accessories". When
                                // FamilyNameTemp holds anything else, every listed row is skipped
                                // and no sub-family image is fetched in this branch.
                                if (SubProductFamily.FamilyName == "Panel Accessories")
                                {
                                    if (!String.IsNullOrWhiteSpace(SubProductFamily.SubFamilyImagURL) && SubProductFamily.SubFamilyImagURLInByte == null && sftpClient.Exists(SubProductFamily.SubFamilyImagURL))
                                    {
                                        using (MemoryStream os = new MemoryStream())
                                        {
                                            sftpClient.DownloadFile(SubProductFamily.SubFamilyImagURL, os);
                                            int bytesRead;
                                            while ((bytesRead = os.Read(buffer, 0, buffer.Length)) > 0)
                                            {
                                                os.Write(buffer, 0, bytesRead);
                                            }
                                            SubProductFamily.SubFamilyImagURLInByte = os.ToArray();
                                            // The write-back is per row, as in the other branches.
                                            objSubProductFamily.UpdateProductSubFamily(SubProductFamily);
                                        }
                                    }
                                }
                            }
                        }
                        // The child pass is unaffected by the literal check above and still
                        // selects by FamilyNameTemp.
                        var objFamilyChildTableList = objSubFamilyChildTableDB.GetSubFamilyChildTableList().Where(s => s.FamilyName == FamilyNameTemp).ToList();
                        if (objFamilyChildTableList != null && objFamilyChildTableList.Count() > 0)
                        {
                            foreach (var SubFamilyChildTable in objFamilyChildTableList)
                            {
                                if (SubFamilyChildTable.FamilyName == FamilyNameTemp)
                                {
                                    // A child row with no path, existing bytes or no server file
                                    // is left as it is.
                                    if (!String.IsNullOrWhiteSpace(SubFamilyChildTable.SubFamilyChildImageURL) && SubFamilyChildTable.SubFamilyChildImagURLInByte == null && sftpClient.Exists(SubFamilyChildTable.SubFamilyChildImageURL))
                                    {
                                        using (MemoryStream os = new MemoryStream())
                                        {
                                            sftpClient.DownloadFile(SubFamilyChildTable.SubFamilyChildImageURL, os);
                                            int bytesRead;
                                            while ((bytesRead = os.Read(buffer, 0, buffer.Length)) > 0)
                                            {
                                                os.Write(buffer, 0, bytesRead);
                                            }
                                            SubFamilyChildTable.SubFamilyChildImagURLInByte = os.ToArray();
                                            // The child update follows the download of that same
                                            // child's image at once.
                                            objSubFamilyChildTableDB.UpdateSubFamilyChildTable(SubFamilyChildTable);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (FamilyName == "Automation")
                    {
                        // Automation runs the same sub-family pass filtered on FamilyNameTemp.
                        var objSubProductFamilyList = objSubProductFamily.GetProductSubFamilyList().Where(s => s.FamilyName == FamilyNameTemp).ToList();
                        if (objSubProductFamilyList != null && objSubProductFamilyList.Count() > 0)
                        {
                            foreach (var SubProductFamily in objSubProductFamilyList)
                            {
                                if (SubProductFamily.FamilyName == FamilyNameTemp)
                                {
                                    // The skip rules are the same as in the Controlgear branch:
                                    // blank path, bytes present or no file on the server.
                                    if (!String.IsNullOrWhiteSpace(SubProductFamily.SubFamilyImagURL) && SubProductFamily.SubFamilyImagURLInByte == null && sftpClient.Exists(SubProductFamily.SubFamilyImagURL))
                                    {
                                        using (MemoryStream os = new MemoryStream())
                                        {
                                            sftpClient.DownloadFile(SubProductFamily.SubFamilyImagURL, os);
                                            int bytesRead;
                                            while ((bytesRead = os.Read(buffer, 0, buffer.Length)) > 0)
                                            {
                                                os.Write(buffer, 0, bytesRead);
                                            }
                                            SubProductFamily.SubFamilyImagURLInByte = os.ToArray();
                                            // Saved rows are not fetched again on a later call
                                            // because their bytes are now non-null.
                                            objSubProductFamily.UpdateProductSubFamily(SubProductFamily);
                                        }
                                    }
                                }
                            }
                        }
                        // The child rows for the same FamilyNameTemp value are handled next.
                        var objFamilyChildTableList = objSubFamilyChildTableDB.GetSubFamilyChildTableList().Where(s => s.FamilyName == FamilyNameTemp).ToList();
                        if (objFamilyChildTableList != null && objFamilyChildTableList.Count() > 0)
                        {
                            foreach (var SubFamilyChildTable in objFamilyChildTableList)
                            {
                                if (SubFamilyChildTable.FamilyName == FamilyNameTemp)
                                {
                                    // Exists is called only for child rows that still lack bytes
                                    // and have a non-blank path.
                                    if (!String.IsNullOrWhiteSpace(SubFamilyChildTable.SubFamilyChildImageURL) && SubFamilyChildTable.SubFamilyChildImagURLInByte == null && sftpClient.Exists(SubFamilyChildTable.SubFamilyChildImageURL))
                                    {
                                        using (MemoryStream os = new MemoryStream())
                                        {
                                            sftpClient.DownloadFile(SubFamilyChildTable.SubFamilyChildImageURL, os);
                                            int bytesRead;
                                            while ((bytesRead = os.Read(buffer, 0, buffer.Length)) > 0)
                                            {
                                                os.Write(buffer, 0, bytesRead);
                                            }
                                            SubFamilyChildTable.SubFamilyChildImagURLInByte = os.ToArray();
                                            // Each child image is persisted as soon as it is read.
                                            objSubFamilyChildTableDB.UpdateSubFamilyChildTable(SubFamilyChildTable);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (FamilyName == "FDP")
                    {
                        // This filter uses the literal "FDP" instead of FamilyNameTemp, so this
                        // pass fetches FDP sub-family images whatever FamilyNameTemp holds.
                        var objSubProductFamilyList = objSubProductFamily.GetProductSubFamilyList().Where(s => s.FamilyName == "FDP").ToList();
                        if (objSubProductFamilyList != null && objSubProductFamilyList.Count() > 0)
                        {
                            foreach (var SubProductFamily in objSubProductFamilyList)
                            {
                                // This matches the literal filter above, so every listed row
                                // passes it.
                                if (SubProductFamily.FamilyName == "FDP")
                                {
                                    // The same guard applies, and only FDP rows without bytes
                                    // reach the Exists call.
                                    if (!String.IsNullOrWhiteSpace(SubProductFamily.SubFamilyImagURL) && SubProductFamily.SubFamilyImagURLInByte == null && sftpClient.Exists(SubProductFamily.SubFamilyImagURL))
                                    {
                                        using (MemoryStream os = new MemoryStream())
                                        {
                                            sftpClient.DownloadFile(SubProductFamily.SubFamilyImagURL, os);
                                            int bytesRead;
                                            while ((bytesRead = os.Read(buffer, 0, buffer.Length)) > 0)
                                            {
                                                os.Write(buffer, 0, bytesRead);
                                            }
                                            SubProductFamily.SubFamilyImagURLInByte = os.ToArray();
                                            // Each FDP sub-family row is saved right after its
                                            // download.
                                            objSubProductFamily.UpdateProductSubFamily(SubProductFamily);
                                        }
                                    }
                                }
                            }
                        }
                        // Unlike the sub-family pass above, the child pass in this branch selects
                        // by FamilyNameTemp. The two passes can therefore cover different families
                        // when that field is not "FDP".
                        var objFamilyChildTableList = objSubFamilyChildTableDB.GetSubFamilyChildTableList().Where(s => s.FamilyName == FamilyNameTemp).ToList();
                        if (objFamilyChildTableList != null && objFamilyChildTableList.Count() > 0)
                        {
                            foreach (var SubFamilyChildTable in objFamilyChildTableList)
                            {
                                if (SubFamilyChildTable.FamilyName == FamilyNameTemp)
                                {
                                    // The child guard is the same as in every other branch.
                                    if (!String.IsNullOrWhiteSpace(SubFamilyChildTable.SubFamilyChildImageURL) && SubFamilyChildTable.SubFamilyChildImagURLInByte == null && sftpClient.Exists(SubFamilyChildTable.SubFamilyChildImageURL))
                                    {
                                        using (MemoryStream os = new MemoryStream())
                                        {
                                            sftpClient.DownloadFile(SubFamilyChildTable.SubFamilyChildImageURL, os);
                                            int bytesRead;
                                            while ((bytesRead = os.Read(buffer, 0, buffer.Length)) > 0)
                                            {
                                                os.Write(buffer, 0, bytesRead);
                                            }
                                            SubFamilyChildTable.SubFamilyChildImagURLInByte = os.ToArray();
                                            // The child row is written back right away.
                                            objSubFamilyChildTableDB.UpdateSubFamilyChildTable(SubFamilyChildTable);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (FamilyName == "EMS")
                    {
                        // EMS follows the shared pattern, filtered on FamilyNameTemp.
                        var objSubProductFamilyList = objSubProductFamily.GetProductSubFamilyList().Where(s => s.FamilyName == FamilyNameTemp).ToList();
                        if (objSubProductFamilyList != null && objSubProductFamilyList.Count() > 0)
                        {
                            foreach (var SubProductFamily in objSubProductFamilyList)
                            {
                                if (SubProductFamily.FamilyName == FamilyNameTemp)
                                {
                                    // Rows skipped here are not marked in any way, so a later call
                                    // checks them again, including another Exists call for a
                                    // non-blank path.
                                    if (!String.IsNullOrWhiteSpace(SubProductFamily.SubFamilyImagURL) && SubProductFamily.SubFamilyImagURLInByte == null && sftpClient.Exists(SubProductFamily.SubFamilyImagURL))
                                    {
                                        using (MemoryStream os = new MemoryStream())
                                        {
                                            sftpClient.DownloadFile(SubProductFamily.SubFamilyImagURL, os);
                                            int bytesRead;
                                            while ((bytesRead = os.Read(buffer, 0, buffer.Length)) > 0)
                                            {
                                                os.Write(buffer, 0, bytesRead);
                                            }
                                            SubProductFamily.SubFamilyImagURLInByte = os.ToArray();
                                            // Each update covers just the one row whose bytes were
                                            // set.
                                            objSubProductFamily.UpdateProductSubFamily(SubProductFamily);
                                        }
                                    }
                                }
                            }
                        }
                        // The child-table rows for FamilyNameTemp come next on the same
                        // connection.
                        var objFamilyChildTableList = objSubFamilyChildTableDB.GetSubFamilyChildTableList().Where(s => s.FamilyName == FamilyNameTemp).ToList();
                        if (objFamilyChildTableList != null && objFamilyChildTableList.Count() > 0)
                        {
                            foreach (var SubFamilyChildTable in objFamilyChildTableList)
                            {
                                if (SubFamilyChildTable.FamilyName == FamilyNameTemp)
                                {
                                    // A child row is fetched only when its bytes are null, its
                                    // path is non-blank and the file exists.
                                    if (!String.IsNullOrWhiteSpace(SubFamilyChildTable.SubFamilyChildImageURL) && SubFamilyChildTable.SubFamilyChildImagURLInByte == null && sftpClient.Exists(SubFamilyChildTable.SubFamilyChildImageURL))
                                    {
                                        using (MemoryStream os = new MemoryStream())
                                        {
                                            sftpClient.DownloadFile(SubFamilyChildTable.SubFamilyChildImageURL, os);
                                            int bytesRead;
                                            while ((bytesRead = os.Read(buffer, 0, buffer.Length)) > 0)
                                            {
                                                os.Write(buffer, 0, bytesRead);
                                            }
                                            SubFamilyChildTable.SubFamilyChildImagURLInByte = os.ToArray();
                                            // Each child update is made as soon as that child's
                                            // image is read.
                                            objSubFamilyChildTableDB.UpdateSubFamilyChildTable(SubFamilyChildTable);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (FamilyName == "Protection Relays")
                    {
                        // Protection Relays is the last name tested, and it follows the shared
                        // pattern filtered on FamilyNameTemp.
                        var objSubProductFamilyList = objSubProductFamily.GetProductSubFamilyList().Where(s => s.FamilyName == FamilyNameTemp).ToList();
                        if (objSubProductFamilyList != null && objSubProductFamilyList.Count() > 0)
                        {
                            foreach (var SubProductFamily in objSubProductFamilyList)
                            {
                                if (SubProductFamily.FamilyName == FamilyNameTemp)
                                {
                                    // The guard order puts the local checks first and the server
                                    // check last.
                                    if (!String.IsNullOrWhiteSpace(SubProductFamily.SubFamilyImagURL) && SubProductFamily.SubFamilyImagURLInByte == null && sftpClient.Exists(SubProductFamily.SubFamilyImagURL))
                                    {
                                        using (MemoryStream os = new MemoryStream())
                                        {
                                            sftpClient.DownloadFile(SubProductFamily.SubFamilyImagURL, os);
                                            int bytesRead;
                                            while ((bytesRead = os.Read(buffer, 0, buffer.Length)) > 0)
                                            {
                                                os.Write(buffer, 0, bytesRead);
                                            }
                                            SubProductFamily.SubFamilyImagURLInByte = os.ToArray();
                                            // The row is saved immediately, so it survives a
                                            // failure on any later row.
                                            objSubProductFamily.UpdateProductSubFamily(SubProductFamily);
                                        }
                                    }
                                }
                            }
                        }
                        // The final child pass is filtered on FamilyNameTemp like the others.
                        var objFamilyChildTableList = objSubFamilyChildTableDB.GetSubFamilyChildTableList().Where(s => s.FamilyName == FamilyNameTemp).ToList();
                        if (objFamilyChildTableList != null && objFamilyChildTableList.Count() > 0)
                        {
                            foreach (var SubFamilyChildTable in objFamilyChildTableList)
                            {
                                if (SubFamilyChildTable.FamilyName == FamilyNameTemp)
                                {
                                    // Child rows that already hold bytes are skipped without any
                                    // server call.
                                    if (!String.IsNullOrWhiteSpace(SubFamilyChildTable.SubFamilyChildImageURL) && SubFamilyChildTable.SubFamilyChildImagURLInByte == null && sftpClient.Exists(SubFamilyChildTable.SubFamilyChildImageURL))
                                    {
                                        using (MemoryStream os = new MemoryStream())
                                        {
                                            sftpClient.DownloadFile(SubFamilyChildTable.SubFamilyChildImageURL, os);
                                            int bytesRead;
                                            while ((bytesRead = os.Read(buffer, 0, buffer.Length)) > 0)
                                            {
                                                os.Write(buffer, 0, bytesRead);
                                            }
                                            // ToArray returns the full downloaded image for this
                                            // child row.
                                            SubFamilyChildTable.SubFamilyChildImagURLInByte = os.ToArray();
                                            // This is the last write-back of the branch, and each
                                            // earlier row was saved in its own call.
                                            objSubFamilyChildTableDB.UpdateSubFamilyChildTable(SubFamilyChildTable);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // This line is reached only when no exception occurred. On the exception path
                    // the using block's disposal closes the client instead.
                    sftpClient.Disconnect();
                }
            }
            catch (Exception ex)
            {
                // This takes the declaring type of the running method, so the value is a type
                // name, not the method's name.
                var currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                // The type name, the name from above, the message, the stack trace and the inner
                // exception text go to the error log, and the method then returns normally. Rows
                // saved before the failure keep their bytes.
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
