/*
 * Reads, erases and rewrites the memories of a display module on a serial port. Each long
 * operation runs on a BackgroundWorker so the window stays responsive. Choosing a port runs
 * checkCommport, which asks the module for its boot and firmware versions, product type and
 * resolution, and stores a 53-byte module record and a packed firmware version that the later
 * operations depend on. Each button first calls comportTest, then starts a worker whose DoWork
 * handler asks for confirmation, opens its own port on selComPortName and streams pages to or from
 * a .bin file. Workers publish their phase through the shared CopyState field, which
 * worker_ProgressChanged turns into status text, and worker_RunWorkerCompleted restores the
 * controls.
 */
using NoritakeUSBCOM;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Management;
using System.Linq;
using JaltaNex;
using System.ComponentModel.Design;
using System.Text;

namespace GT_Clone
{
    public partial class MainWindow : Window
    {

        
        /// <summary>
        /// Phases of the read and write operations. The worker stores the current one in CopyState
        /// as an int, and worker_ProgressChanged maps it to a status message. OTHER is the idle
        /// value set when a worker finishes and has no message of its own.
        /// </summary>
        public enum MemoryCopyState { OTHER = 0, FROM2, GPROM, PMACRO, CHECKSUM, FLASH_CHECKSUM, FLASH_FROM2, FLASH_GPROM, FLASH_PMACRO }

        List<string> targetGTs = new List<string>();        
        private string currentDir;
        private bool updating = false;
        private byte[] usbRecvBuffer = new byte[128];        
        /// <summary>
        /// Four firmware-version characters from the last status query, packed big-endian into one
        /// value, and zero when no query has succeeded. Big-endian packing makes numeric order
        /// follow character order, so the thresholds in read, erase and write compare versions
        /// directly.
        /// </summary>
        private uint firmVersion = 0;
        private string appPath;
        /// <summary>
        /// Port name resolved by checkCommport from the combo box text. The worker handlers open a
        /// fresh port on this name instead of reusing previewCom.
        /// </summary>
        private string selComPortName;        
        /// <summary>
        /// Module record built from the status text in checkCommport. Read writes it at the end of
        /// the image, and write refuses an image whose record differs from it.
        /// </summary>
        private byte[] ConnectedModule = new byte[53];
        /// <summary>
        /// Record read back from the tail of an image file during write.
        /// </summary>
        private byte[] TargetModule = new byte[53];
        internal GTModule GT;
        /// <summary>
        /// Port used only for the status query. It is static and is recreated when it is missing,
        /// disposed or bound to another port.
        /// </summary>
        private static CommunicationPort previewCom = null;
        /// <summary>
        /// Current MemoryCopyState. The worker thread writes it and worker_ProgressChanged reads it
        /// on the UI thread, so the label shows whatever phase is current when each progress
        /// message is handled.
        /// </summary>
        private int CopyState = 0;
        /// <summary>
        /// Set while erase or write runs. While it or memoryCopyinProgress is set, the closing
        /// handler asks for confirmation.
        /// </summary>
        private bool task_in_progress = false;
        /// <summary>
        /// Set while a read runs. It also turns the read button into a cancel button.
        /// </summary>
        private bool memoryCopyinProgress = false;

        private static string[] comPorts = new string[] { };        
        /// <summary>
        /// Only the read operation uses this shared worker, which is what lets a second click
        /// cancel it. Erase and write create their own workers.
        /// </summary>
        BackgroundWorker worker = new BackgroundWorker();

        public MainWindow()
        {
            InitializeComponent();

            // Module object used to build every command frame and to supply the page sizes and
            // page counts used below.
            GT = new GTModule("GT800X480A-C903PA", 0);

            // The progress controls stay hidden until the first progress report makes them
            // visible.
            ProgressBar.Visibility = Visibility.Hidden;                                             
            txtBlockProgress.Visibility = Visibility.Hidden;
            labelCloneStatus.Visibility = Visibility.Hidden;

            // The title shows the file version of the running assembly.
            FileVersionInfo fv = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            Title = "GT-Clone " + fv.FileVersion.ToString();
        }

        /// <summary>
        /// Opens the chosen port, queries the module, and records the results in firmVersion,
        /// ConnectedModule and labelGTStatus. Each reply is read as three header bytes, which are
        /// dropped, followed by a fixed number of ASCII characters. With prompt set, failures also
        /// raise a message box; otherwise they show only in the label.
        /// </summary>
        private void checkCommport(bool prompt)
        {
            // This temporary port object is used only to turn the combo box text into a port name
            // and to compare that name with PortName.
            CommunicationPort c = new CommunicationPort(comboBoxPort.Text, 38400, Parity.None);
            string comPort = c.comPortNumber(comboBoxPort.Text);
            int baudRate;
            bool created = false;
            selComPortName = comPort;
            baudRate = 38400;

            // A new preview port is made when there is none, when the old one was disposed, or
            // when the resolved name differs from PortName. created records that this call owns
            // the port and must dispose it.
            if (previewCom == null || previewCom.disposed || comPort != c.PortName)
            {
                created = true;
                previewCom = new CommunicationPort(comPort, baudRate, Parity.None);
            }
            // Reset before the query so that a failed query never leaves the last module's version
            // or text behind.
            firmVersion = 0;
            ConnectedModule = new byte[53];

            try
            {
                if (!previewCom.IsOpen)
                {
                    previewCom.Open();
                }
            }
            catch
            {
                labelGTStatus.Content = "Display connection fail.";
                if (prompt) MessageBox.Show("Fail to open comport.");
                // Only a port created by this call is disposed here; an existing one is left for
                // later calls.
                if (previewCom != null && !previewCom.disposed)
                {
                    if (created) previewCom.Dispose();
                }
                return;
            }
            // If the port is still not open after the attempt, the port selection is cleared as
            // well as the status being set to failure.
            if (!previewCom.IsOpen)
            {
                if (created) previewCom.Dispose();
                comboBoxPort.Text = "";
                labelGTStatus.Content = "Display connection fail.";
                if (created) previewCom.Dispose();
                return;
            }
            
            // With a short timeout, touch data reporting is switched off and anything the module
            // had already sent is flushed. This way the replies below start with their own header
            // bytes.
            previewCom.ReadTimeout = 10;
            int len;
            previewCom.Write(GT.TouchPanelDataTransmitOnOff(GTModule.touchPanelDataTransmit.off, out len), 0, len);
            previewCom.flashReceivBuffer();
            // Each following read waits up to two seconds. A timeout throws and lands in the catch
            // below.
            previewCom.ReadTimeout = 2000;
            String tempString;
            try
            {
                char tempChar;
                labelGTStatus.Content = "Display Status: B";
                // The boot version reply is three header bytes followed by four characters, which
                // are appended after B.
                previewCom.Write(GT.DisplayStatusSend(GTModule.DisplayStatusSendSelection.BootVersion, out len), 0, len);
                previewCom.ReadByte();
                previewCom.ReadByte();
                previewCom.ReadByte();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += " F";
                previewCom.Write(GT.DisplayStatusSend(GTModule.DisplayStatusSendSelection.FirmwareVersion, out len), 0, len);
                previewCom.ReadByte();
                previewCom.ReadByte();
                previewCom.ReadByte();
                // Each firmware character is shifted into firmVersion one byte at a time. For the
                // characters '1', '2', '3', '4' the value becomes 0x31323334.
                labelGTStatus.Content += (tempChar = (char)previewCom.ReadByte()).ToString();
                firmVersion = tempChar;
                labelGTStatus.Content += (tempChar = (char)previewCom.ReadByte()).ToString();
                firmVersion <<= 8;
                firmVersion |= tempChar;
                labelGTStatus.Content += (tempChar = (char)previewCom.ReadByte()).ToString();
                firmVersion <<= 8;
                firmVersion |= tempChar;
                labelGTStatus.Content += (tempChar = (char)previewCom.ReadByte()).ToString();
                firmVersion <<= 8;
                firmVersion |= tempChar;
                labelGTStatus.Content += " Type=";

                // Type query: exactly 15 characters are read after the header.
                previewCom.Write(GT.DisplayStatusSend(GTModule.DisplayStatusSendSelection.ProductType, out len), 0, len);
                previewCom.ReadByte();
                previewCom.ReadByte();
                previewCom.ReadByte();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();

                labelGTStatus.Content += " Resolution=";
                // The X and Y resolutions each arrive as three characters.
                previewCom.Write(GT.DisplayStatusSend(GTModule.DisplayStatusSendSelection.DisplayXPixel, out len), 0, len);
                previewCom.ReadByte();
                previewCom.ReadByte();
                previewCom.ReadByte();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += " x ";
                previewCom.Write(GT.DisplayStatusSend(GTModule.DisplayStatusSendSelection.DisplayYPixel, out len), 0, len);
                previewCom.ReadByte();
                previewCom.ReadByte();
                previewCom.ReadByte();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                labelGTStatus.Content += ((char)previewCom.ReadByte()).ToString();
                // Dropping the prefix leaves exactly 53 characters when every reply arrives in
                // full. B plus 4 boot characters gives 5, space F plus 4 gives 11, space Type=
                // plus 15 gives 32, space Resolution= gives 44, 3 digits give 47, space x space
                // gives 50, and 3 digits give 53. That matches the 53 bytes written to and
                // compared against the image file.
                tempString = labelGTStatus.Content.ToString().Replace("Display Status: ", "");
                tempString.Trim();
                ConnectedModule = System.Text.Encoding.ASCII.GetBytes(tempString);
                labelGTStatus.Content += "  Connected";
            }
            catch
            {
                // On a failed query the port is disposed even when this call did not create it,
                // and firmVersion and ConnectedModule keep the reset values set above.
                if (prompt) MessageBox.Show("GT module is not responding.\r\nPlease try again.");
                labelGTStatus.Content = "Display connection fail.";
                if (previewCom != null && !previewCom.disposed)
                {
                    previewCom.Dispose();
                }
            }
            // A port created by this call is closed and disposed here, so the next call finds it
            // disposed and builds a new one.
            if (created)
            {
                previewCom.Close();
                previewCom.Dispose();
            }
        }

        /// <summary>
        /// Returns false and drops the preview port when no port is selected. Otherwise it re-runs
        /// the status query silently and returns true even if the query fails. A failure then shows
        /// only in the status label and in the reset firmVersion and ConnectedModule.
        /// </summary>
        private bool comportTest()
        {
            if (comboBoxPort.Text == "")
            {
                if (previewCom != null && !previewCom.disposed) previewCom.Dispose();                
                return false;
            }                        
            checkCommport(false);
            return true;            
        }

        /// <summary>
        /// Starts a read into a file, or cancels the read already running when clicked again.
        /// </summary>
        private void btnCopyMemory_Click(object sender, RoutedEventArgs e)
        {
            // Cancelling only sets a flag on the worker. The DoWork handler checks that flag
            // between FROM2 pages, and the completed handler restores the button afterwards.
            if (worker.IsBusy && memoryCopyinProgress)
            {
                btn_CopyMemory.IsEnabled = false;
                worker.CancelAsync();                                           
                    worker.DoWork -= new DoWorkEventHandler(backgroundWorker_CopyMemory);                                                            
                return;
            }
            // comportTest refreshes firmVersion and ConnectedModule before the worker uses them.
            if (!comportTest())
            {
                MessageBox.Show("Please select port.", "GT-Clone", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            if (!memoryCopyinProgress && !worker.IsBusy)
            {
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = true;
                // The shared worker is reused across reads, so each handler is removed before it
                // is added. This keeps exactly one subscription per event.
                worker.DoWork -= new DoWorkEventHandler(backgroundWorker_CopyMemory);
                worker.DoWork += new DoWorkEventHandler(backgroundWorker_CopyMemory);
                worker.ProgressChanged -= new ProgressChangedEventHandler(worker_ProgressChanged);
                worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
                worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                worker.RunWorkerAsync();
                labelCloneStatus.Content = "Reading Memory";
                btnEraseMemory.IsEnabled = false;
                btnCloneMemory.IsEnabled = false;
                btn_CopyMemory.IsEnabled = false;
                comboBoxPort.IsEnabled = false;
                memoryCopyinProgress = true;
            }
        }        
        
        /// <summary>
        /// Reads the module into a .bin file laid out as 2008 FROM2 pages, then
        /// GPFROM_NumberOfPageForNormalUse GPROM pages, two 64 KiB macro blocks, 64 switch bytes, 4
        /// checksum bytes and the 53-byte module record. backgroundWorker_FlashMemory reads the
        /// image back at fixed offsets, so the order and sizes here must stay in step with it.
        /// </summary>
        private void backgroundWorker_CopyMemory(object sender, DoWorkEventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            string sData = $"Cloning FROM2 & GPROM Memories. Are you sure?";
            string sCaption = $"FROM2 and GPROM Clone done.";
            // Nothing is opened or written when the confirmation is declined.
            if (MessageBox.Show(sData, "GT-Clone", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk) == MessageBoxResult.OK)
            {
                int len;
                byte tempData;
                int baudRate = 38400;

                using CommunicationPort previewCom = new CommunicationPort(selComPortName, baudRate, Parity.None);
                // The worker opens a separate port on selComPortName. If the save dialog is
                // declined, this port is closed without anything being written.
                previewCom.ReadTimeout = 2000;
                previewCom.Open();                
                
                int progress = 0;

                sfd.Filter = "Binary file (*.bin)|*.bin";
                if (sfd.ShowDialog() == true)
                {
                    using (FileStream fs = new FileStream(sfd.FileName, FileMode.Create))
                    using (BinaryWriter writer = new BinaryWriter(fs))
                    {
                        CopyState = (int)MemoryCopyState.FROM2;
                        (sender as BackgroundWorker).ReportProgress(0);  // 0% Progress

                        // FROM2 is read over a fixed 2008 pages. The checksum range and the GPROM
                        // offset in the write path assume the same count.
                        for (int page = 0; page < 2008; page++)
                        {
                            // Cancellation is honoured only here, before each FROM2 page. The
                            // partly written file stays on disk.
                            if (worker.CancellationPending)
                            {
                                e.Cancel = true;
                                previewCom.Close();
                                previewCom.Dispose();
                                return;
                            }

                            // Each page request returns three header bytes, which are discarded,
                            // and then exactly FROM2_PageSize data bytes.
                            previewCom.Write(GT.GPMemSend(GT.FROM2_PageSize, GTModule.GPMemType.GPFrom2, (page * GT.FROM2_PageSize), out len), 0, len);
                            previewCom.ReadByte();
                            previewCom.ReadByte();
                            previewCom.ReadByte();
                            for (uint i = 0; i < GT.FROM2_PageSize; i++)
                            {
                                tempData = previewCom.ReadByte();
                                writer.Write(tempData);
                            }
                            // A report is sent only when the integer percentage changes. For page
                            // 1004 of 2008 it is 1004 * 100 / 2008 = 50.
                            if (progress != (page * 100 / 2008))
                            {
                                progress = page * 100 / 2008;
                                int param = progress;    
                                if (param<0)
                                    param = 0;
                                if (param>100)
                                    param = 100;
                                (sender as BackgroundWorker).ReportProgress(param);
                            }
                        }
                        
                        // CopyState changes before the first GPROM report, so that report is
                        // labelled as GPROM.
                        CopyState = (int)MemoryCopyState.GPROM;
                        // GPROM pages follow FROM2 directly in the file, and the percentage starts
                        // again from zero for this phase.
                        for (int page = 0; page < GT.GPFROM_NumberOfPageForNormalUse; page++)
                        {                            
                            previewCom.Write(GT.GPMemSend(GT.GPFROM_PageSize, GTModule.GPMemType.GPFrom, page * GT.GPFROM_PageSize, out len), 0, len);
                            previewCom.ReadByte();
                            previewCom.ReadByte();
                            previewCom.ReadByte();
                            for (uint i = 0; i < GT.GPFROM_PageSize; i++)
                            {
                                tempData = previewCom.ReadByte();
                                writer.Write(tempData);
                            }
                            if (progress != (page * 100 / GT.GPFROM_NumberOfPageForNormalUse))
                            {
                                progress = page * 100 / GT.GPFROM_NumberOfPageForNormalUse;
                                int param = progress;
                                if (param < 0)
                                    param = 0;
                                if (param > 100)
                                    param = 100;
                                (sender as BackgroundWorker).ReportProgress(param);
                            }
                        }
                        
                        //*** Read Macro Memory *** 
                        CopyState = (int)MemoryCopyState.PMACRO;
                        (sender as BackgroundWorker).ReportProgress(0);
                        //read MacroBlock[0]
                        previewCom.Write(GT.sfReeadBlock4(out len), 0, len);
                        // Macro block replies are stored as they arrive, with no header bytes
                        // dropped, 65536 bytes per block.
                        for (uint i = 0; i < (64 * 1024); i++)
                        {
                                tempData = previewCom.ReadByte();
                                writer.Write(tempData);
                        }
                        (sender as BackgroundWorker).ReportProgress(50);
                        //read MacroBlock[1]
                        previewCom.Write(GT.sfReeadBlock5(out len), 0, len);
                        for (uint i = 0; i < (64 * 1024); i++)
                        {
                                tempData = previewCom.ReadByte();
                                writer.Write(tempData);
                        }
                        //*** Read Switch Macro Settings ***
                        for (int id = 0; id < 64; id++)
                        {
                            // Each switch query yields three header bytes and one setting byte.
                            // The 64 stored bytes are the ones the write path reads from macro
                            // buffer offset 131072.
                            previewCom.Write(GT.memorySwDataSend(id, out len), 0, len);
                            previewCom.ReadByte();
                            previewCom.ReadByte();
                            previewCom.ReadByte();
                            tempData = previewCom.ReadByte();
                            writer.Write(tempData); 
                        }
                        
                        CopyState = (int)MemoryCopyState.CHECKSUM;
                        (sender as BackgroundWorker).ReportProgress(90);

                        // Only firmware above this packed version is asked for the checksum. For
                        // other firmware, four X bytes fill the slot so the module record still
                        // lands at the same offset.
                        if (firmVersion > 828111859)
                        {
                            // The range covers all 2008 FROM2 pages that the file holds. The four
                            // reply bytes are stored as they arrive, and the write path reads them
                            // as big-endian.
                            previewCom.Write(GT.GetFROM2Sum(0, 2008 * GT.FROM2_PageSize, out len), 0, len);
                            previewCom.ReadByte();
                            previewCom.ReadByte();
                            previewCom.ReadByte();
                            writer.Write(previewCom.ReadByte());
                            writer.Write(previewCom.ReadByte());
                            writer.Write(previewCom.ReadByte());
                            writer.Write(previewCom.ReadByte());
                        }
                        else
                        {
                            // BinaryWriter writes the char X as one byte in its default UTF-8
                            // encoding.
                            writer.Write('X');
                            writer.Write('X');
                            writer.Write('X');
                            writer.Write('X');
                        }

                        // The record is written last and is exactly 53 bytes long, which is how
                        // the write path finds it at filesize.
                        writer.Write(ConnectedModule, 0, 53);
                        (sender as BackgroundWorker).ReportProgress(100);  // 100% done.
                    }
                    // This message is shown after the using block has closed the file.
                    MessageBox.Show(sCaption, "GT-Clone", MessageBoxButton.OK);
                    (sender as BackgroundWorker).ReportProgress(0);
                    Thread.Sleep(100);
                    previewCom.Close();
                    previewCom.Dispose();
                }
                else
                {
                    previewCom.Close();
                    previewCom.Dispose();
                }
            }
        }

        /// <summary>
        /// Refills the port list from the device names reported by a temporary port object. Returns
        /// early while updating is set.
        /// </summary>
        private void updateCommPort()
        {
            CommunicationPort tempCom = new CommunicationPort("COM0", 38400, Parity.None);
            if (updating)
                return;
            comboBoxPort.Items.Clear();
            comPorts = tempCom.GetDeviceNames();
            comPorts.ToList().ForEach(item =>
            {
                comboBoxPort.Items.Add(item);
            });
            tempCom.Dispose();
        }

        /// <summary>
        /// Each erase uses a new worker, so it cannot be cancelled through the read button.
        /// </summary>
        private void btnEraseMemory_Click(object sender, RoutedEventArgs e)
        {

            if (!comportTest())
            {
                MessageBox.Show("Please select port.", "GT-Clone", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.DoWork += new DoWorkEventHandler(backgroundWorker_EraseMemory);
            worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            worker.RunWorkerAsync();
            labelCloneStatus.Content = "Erasing Memory";
            btnEraseMemory.IsEnabled = false;
            btnCloneMemory.IsEnabled = false;
            btn_CopyMemory.IsEnabled = false;
            comboBoxPort.IsEnabled = false;
            task_in_progress = true;
        }

        private void comboBoxPort_DropDownOpened(object sender, EventArgs e)
        {
            updateCommPort();
        }

        /// <summary>
        /// After confirmation, sends a one-byte 0xFF store to the start of every normal-use FROM2
        /// and GPROM page. It then sends zero-length macro definitions inside user setup mode.
        /// </summary>
        private void backgroundWorker_EraseMemory(object sender, DoWorkEventArgs e)
        {
            string sData = $"Erasing FROM2 & GPROM. Are you sure?";
            string sCaption = $"FROM2 and GPROM are Erased.";
            if (MessageBox.Show(sData, "GT-Clone", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
            {
                int len, baudRate = 38400;
                using CommunicationPort previewCom = new CommunicationPort(selComPortName, baudRate, Parity.None);
                previewCom.Open();
                int progress = 0;
                // Progress spans both regions: FROM2 pages cover the first part and GPROM pages
                // continue from FROM2_Page_Count. With 100 FROM2 pages and 100 GPROM pages, GPROM
                // page 50 reports (50 + 100) * 100 / 200 = 75.
                int pages = GT.FROM2_NumberOfPageForNormalUse + GT.GPFROM_NumberOfPageForNormalUse;
                int FROM2_Page_Count = GT.FROM2_NumberOfPageForNormalUse;
                byte[] d = new byte[1];
                d[0] = 0xff;
                for (int page = 0; page < GT.FROM2_NumberOfPageForNormalUse; page++)
                {
                    // Header and data go out as two separate writes. The data is the single 0xFF
                    // byte held in d.
                    previewCom.Write(GT.GPMemStoreHeader(1, GTModule.GPMemType.GPFrom2, (page * GT.FROM2_PageSize), out len), 0, len);
                    previewCom.Write(d, 0, 1);
                    if (progress != (page * 100 / pages))
                    {
                        progress = page * 100 / pages;
                        int param = progress;
                        if (param < 0)
                            param = 0;
                        if (param > 100)
                            param = 100;
                        (sender as BackgroundWorker).ReportProgress(param);
                        Thread.Sleep(10);
                    }
                }
                (sender as BackgroundWorker).ReportProgress(100);
                //FROM1
                for (int page = 0; page < GT.GPFROM_NumberOfPageForNormalUse; page++)
                {
                    previewCom.Write(GT.GPMemStoreHeader(1, GTModule.GPMemType.GPFrom, (page * GT.GPFROM_PageSize), out len), 0, len);
                    previewCom.Write(d, 0, 1);
                    if (progress != ((page + FROM2_Page_Count) * 100 / pages))
                    {
                        progress = (page + FROM2_Page_Count) * 100 / pages;
                        int param = progress;
                        if (param < 0)
                            param = 0;
                        if (param > 100)
                            param = 100;
                        (sender as BackgroundWorker).ReportProgress(param);
                        Thread.Sleep(10);
                    }
                }
                // Macro definitions are sent only between userSetupModeIn and userSetupModeOut.
                previewCom.Write(GT.userSetupModeIn(out len), 0, len);
                // Firmware below this packed version is sent four definitions and later firmware
                // eight. The same threshold picks the macro layout in the write path.
                if (firmVersion < 841888304)
                {
                    for (int mac = 0; mac < 4; mac++)
                    {
                        // Macro numbers are one-based. The second argument is the length that the
                        // write path sends before that many data bytes, and here it and both
                        // parameters are zero.
                        previewCom.Write(GT.FromMacroDefineHeader(mac + 1, 0, 0, 0, out len), 0, len);
                    }
                }
                else
                {
                    for (int mac = 0; mac < 8; mac++)
                    {
                        previewCom.Write(GT.FromMacroDefineHeader(mac + 1, 0, 0, 0, out len), 0, len);
                    }
                }
                previewCom.Write(GT.userSetupModeOut(out len), 0, len);

                (sender as BackgroundWorker).ReportProgress(100);
                MessageBox.Show(sCaption, "GT-Clone", MessageBoxButton.OK);
                (sender as BackgroundWorker).ReportProgress(0);
                Thread.Sleep(100);
                previewCom.Close();
                previewCom.Dispose();
            }
        }

        /// <summary>
        /// Runs on the UI thread for each ReportProgress call. It shows the progress controls and
        /// sets their label from CopyState.
        /// </summary>
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ProgressBar.Value = e.ProgressPercentage;
            ProgressBar.Visibility = Visibility.Visible;
            txtBlockProgress.Visibility = Visibility.Visible;
            labelCloneStatus.Visibility = Visibility.Visible;
            switch ((MemoryCopyState)CopyState)
            {
                case MemoryCopyState.FROM2:
                    labelCloneStatus.Content = "Reading FROM2 Memory..";
                    break;
                case MemoryCopyState.GPROM:
                    labelCloneStatus.Content = "Reading GPROM Memory..";
                    break;
                case MemoryCopyState.PMACRO:
                    labelCloneStatus.Content = "Reading PMACRO Memory..";
                    break;
                case MemoryCopyState.CHECKSUM:
                    labelCloneStatus.Content = "Obtaining FROM2 checksum..";
                    break;
                case MemoryCopyState.FLASH_CHECKSUM:
                    labelCloneStatus.Content = "Calculating checksum..";
                    break;
                case MemoryCopyState.FLASH_FROM2:
                    labelCloneStatus.Content = "Writing FROM2..";
                    break;
                case MemoryCopyState.FLASH_GPROM:
                    labelCloneStatus.Content = "Writing GPROM..";
                    break;
                case MemoryCopyState.FLASH_PMACRO:
                    labelCloneStatus.Content = "Writing PMACRO..";
                    break;
            }
            // During a read, the first report turns the read button into an enabled cancel button,
            // which is the only way cancellation starts.
            if (memoryCopyinProgress == true)
            {
                btn_CopyMemory.Content = "Cancel Read";
                btn_CopyMemory.IsEnabled = true;
            }
        }

        /// <summary>
        /// Shared by all three operations. It resets the buttons, the busy flags and CopyState
        /// whether the work finished, was cancelled or threw an exception, and shows the exception.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ProgressBar.Visibility = Visibility.Hidden;
            txtBlockProgress.Visibility = Visibility.Hidden;
            labelCloneStatus.Visibility = Visibility.Hidden;
            btnEraseMemory.IsEnabled = true;
            btnCloneMemory.IsEnabled = true;
            btn_CopyMemory.IsEnabled = true;
            comboBoxPort.IsEnabled = true;
            task_in_progress = false;
            btn_CopyMemory.Content = "Read Memory";
            if (memoryCopyinProgress == true)
            {
                memoryCopyinProgress = false;
            }
            // Once CopyState is OTHER, a late progress message matches no case and leaves the
            // label text unchanged.
            CopyState = (int)MemoryCopyState.OTHER;
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "GT-Clone", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Closing the port drop-down re-runs the silent status query for the chosen port.
        /// </summary>
        private void comboBoxPort_DropDownClosed(object sender, EventArgs e)
        {
            comportTest();
        }

        /// <summary>
        /// Starts writing an image file back to the module on a new worker.
        /// </summary>
        private void btnCloneMemory_Click(object sender, RoutedEventArgs e)
        {
            if (!comportTest())
            {
                MessageBox.Show("Please select port.", "GT-Clone", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.DoWork += new DoWorkEventHandler(backgroundWorker_FlashMemory);
            worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            labelCloneStatus.Content = "Writing Memory";
            worker.RunWorkerAsync();
            btnEraseMemory.IsEnabled = false;
            btnCloneMemory.IsEnabled = false;
            btn_CopyMemory.IsEnabled = false;
            comboBoxPort.IsEnabled = false;
            task_in_progress = true;
        }

        /// <summary>
        /// Writes a file made by backgroundWorker_CopyMemory back to the module. It first checks
        /// the file's size, its module record against ConnectedModule and, on newer firmware, its
        /// FROM2 checksum. Any failed check closes the port and returns before anything is sent to
        /// the module.
        /// </summary>
        private void backgroundWorker_FlashMemory(object sender, DoWorkEventArgs e)
        {
            string sData = $"Flashing FROM2 & GPROM. Are you sure?";
            string sCaption = $"FROM2 and GPROM clone done.";
            if (MessageBox.Show(sData, "GT-Clone", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
            {
                int len, baudRate = 38400;
                using CommunicationPort previewCom = new CommunicationPort(selComPortName, baudRate, Parity.None);
                previewCom.Open(); 
                int progress = 0;
                int FROM2_Page_Count = GT.FROM2_NumberOfPageForNormalUse;
                int pages = GT.FROM2_NumberOfPageForNormalUse;
                // The buffer holds one page at a time and later the 131136-byte macro region.
                byte[] buff = new byte[132096];

                //  OPEN FILE                
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = "Binary files (*.bin)|*.bin";
                if (ofd.ShowDialog() == true)
                {
                    using (FileStream fs = new FileStream(ofd.FileName, FileMode.Open))
                    {
                        
                        int i;
                        uint sum = 0;
                        int filesize;
                        // Length of the image without its 53-byte module record. The checksum
                        // occupies the last four of these bytes, 263389248 to 263389251.
                        filesize = 263389252;

                        // Any other length is rejected, so a file with a different layout never
                        // reaches the offset reads below.
                        if (fs.Length != (filesize+53))
                        {
                            MessageBox.Show("File size is incorrect.\r\nWrong file or the file is corrupted.", "GT-Clone", MessageBoxButton.OK, MessageBoxImage.Hand);
                            previewCom.Close();
                            previewCom.Dispose();
                            return;
                        }
                        using (BinaryReader reader = new BinaryReader(fs))
                        {
                            //Target Module Type
                            reader.BaseStream.Position = filesize;
                            // All 53 bytes must match the record from the latest status query,
                            // which comportTest refreshed when the button was clicked.
                            TargetModule = reader.ReadBytes(53);
                            for(i = 0; i < 53; i++)
                            {
                                if (TargetModule[i] != ConnectedModule[i])
                                {
                                    MessageBox.Show("Selected binary file was created for a different module.", "GT-Clone", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    previewCom.Close();
                                    previewCom.Dispose();
                                    return;
                                }
                            }

                            //Checksum
                            reader.BaseStream.Position = 0;
                            int srcSum;
                            uint storedSum = 0;
                            // The checksum is verified only when the connected firmware is above
                            // the threshold the read path uses to store it.
                            if (firmVersion > 828111859)
                            {
                                CopyState = (int)MemoryCopyState.FLASH_CHECKSUM;
                                (sender as BackgroundWorker).ReportProgress(0);
                                // Every FROM2 byte is added as an unsigned value, and the sum
                                // wraps on overflow in the default unchecked context.
                                for (i = 0; i < (2008 * GT.FROM2_PageSize); i++)
                                {
                                    sum += reader.ReadByte();
                                }
                                reader.BaseStream.Position = 263389248;
                                for (i = 0; i < 4; i++)
                                {
                                    // The stored bytes are read big-endian, so 0x00 0x12 0x34 0x56
                                    // gives 0x00123456.
                                    srcSum = reader.ReadByte() << ((3 - i) * 8);
                                    storedSum += (uint)srcSum;
                                }
                                
                                if (sum != storedSum)
                                {
                                    MessageBox.Show("Incorrect File checksum.\r\nThe file is corrupted.", "GT-Clone", MessageBoxButton.OK, MessageBoxImage.Hand);
                                    previewCom.Close();
                                    previewCom.Dispose();
                                    return;
                                }
                            }
                            
                            //****    Write FROM2    ****
                            for (int page = 0; page < GT.FROM2_NumberOfPageForNormalUse; page++)
                            {
                                // Pages are read from file offset page * FROM2_PageSize. Only
                                // FROM2_NumberOfPageForNormalUse of the 2008 stored pages are
                                // sent.
                                reader.BaseStream.Position = page * GT.FROM2_PageSize;
                                reader.Read(buff, 0, GT.FROM2_PageSize);
                                CopyState = (int)MemoryCopyState.FLASH_FROM2;
                                // VerifyAllFF returns true when the page holds any byte other than
                                // 0xFF, so pages made entirely of 0xFF are not sent.
                                if (VerifyAllFF(buff, GT.FROM2_PageSize))
                                {
                                    previewCom.Write(GT.GPMemStoreHeader(GT.FROM2_PageSize, GTModule.GPMemType.GPFrom2, (page * GT.FROM2_PageSize), out len), 0, len);
                                    previewCom.Write(buff, 0, GT.FROM2_PageSize);
                                }
                                if (progress != (page * 100 / pages))
                                {
                                    progress = page * 100 / pages;
                                    int param = progress;
                                    if (param < 0)
                                        param = 0;
                                    if (param > 100)
                                        param = 100;
                                    (sender as BackgroundWorker).ReportProgress(param);
                                    Thread.Sleep(1);
                                }
                            }
                            
                            //****    Write GPROM    ****
                            (sender as BackgroundWorker).ReportProgress(100);
                            for (int page = 0; page < GT.GPFROM_NumberOfPageForNormalUse; page++)
                            {
                                CopyState = (int)MemoryCopyState.FLASH_GPROM;
                                // GPROM data starts after the 2008 FROM2 pages, whatever the
                                // normal-use page count is.
                                reader.BaseStream.Position = (page * GT.GPFROM_PageSize) + (2008 * GT.FROM2_PageSize);
                                reader.Read(buff, 0, GT.GPFROM_PageSize);
                                if (VerifyAllFF(buff, GT.GPFROM_PageSize))
                                {
                                    previewCom.Write(GT.GPMemStoreHeader(GT.GPFROM_PageSize, GTModule.GPMemType.GPFrom, (page * GT.GPFROM_PageSize), out len), 0, len);
                                    previewCom.Write(buff, 0, GT.GPFROM_PageSize);
                                }
                                if (progress != (page * 100 / GT.GPFROM_NumberOfPageForNormalUse))
                                {
                                    progress = page * 100 / GT.GPFROM_NumberOfPageForNormalUse;
                                    int param = progress;
                                    if (param < 0)
                                        param = 0;
                                    if (param > 100)
                                        param = 100;
                                    (sender as BackgroundWorker).ReportProgress(param);
                                    Thread.Sleep(1);
                                }
                            }
                            (sender as BackgroundWorker).ReportProgress(99);

                            //*************************
                            //      PMACRO
                            CopyState = (int)MemoryCopyState.FLASH_PMACRO;
                            //read macro block
                            reader.BaseStream.Position = 0x0fb10000;
                            // 0x0fb10000 plus the 131136 bytes read ends at 263389248, where the
                            // checksum starts. buff therefore holds the two 64 KiB macro blocks at
                            // 0 and 65536, followed by the 64 switch bytes at 131072.
                            reader.Read(buff, 0, 131136);

                            // The same packed-version threshold as in erase selects between two
                            // macro layouts.
                            if (firmVersion < 841888304)
                            {
                                //f07p
                                int macroBlockStart = FindActivePMacroBlock(buff);
                                // The returned value is the offset of the active block within
                                // buff, or 65535 when neither flag is set.
                                switch (macroBlockStart)
                                {
                                    case 0:
                                        previewCom.Write(GT.userSetupModeIn(out len), 0, len);                                        
                                        for (int macro = 0; macro < 4; macro++)
                                        {
                                            // Each of the four macros has a 4-byte header at block
                                            // offset 256 + 4 * macro: a little-endian length in
                                            // the first two bytes, then two parameter bytes. A
                                            // macro is sent only when its length is non-zero and
                                            // neither length byte is 0xFF.
                                            if (buff[256 + (macro * 4)] > 0 || buff[256 + (macro * 4) + 1] > 0)
                                            {
                                                if (buff[(256 + (macro * 4))] != 0xff && buff[256 + (macro * 4) + 1] != 0xff)
                                                {
                                                    previewCom.Write(GT.FromMacroDefineHeader(macro + 1, buff[256 + 4 * macro] + (buff[256 + 4 * macro + 1] * 256), buff[256 + 4 * macro + 2], buff[256 + 4 * macro + 3], out len), 0, len);
                                                    // Data for macro m starts at 8192 * m + 272 within
                                                    // the block. For macro 2 with length bytes 0x10
                                                    // 0x00, 16 bytes are sent from offset 16656.
                                                    previewCom.Write(buff, 8192 * macro + 272, buff[256 + 4 * macro] + (buff[256 + 4 * macro + 1] * 256));
                                                }
                                            }
                                        }
                                        //macro switch
                                        for (int sw = 0; sw < 64; sw++)
                                        {
                                            // All 64 switch settings are sent from the bytes at
                                            // 131072, whichever block was active.
                                            previewCom.Write(GT.memorySwSetting(sw, buff[131072 + sw], out len), 0, len);
                                        }
                                        previewCom.Write(GT.userSetupModeOut(out len), 0, len);
                                        (sender as BackgroundWorker).ReportProgress(100);
                                        break;
                                    case 65536:
                                        previewCom.Write(GT.userSetupModeIn(out len), 0, len);
                                        for (int macro = 0; macro < 4; macro++)
                                        {
                                            // This is the block 0 case with every offset moved by
                                            // 65536, so the headers start at 65792.
                                            if (buff[65792 + (macro * 4)] > 0 || buff[65792 + (macro * 4) + 1] > 0)
                                            {
                                                if (buff[65792 + (macro * 4)] != 0xff && buff[65792 + (macro * 4) + 1] != 0xff)
                                                {
                                                    previewCom.Write(GT.FromMacroDefineHeader(macro + 1, buff[65792 + 4 * macro] + (buff[65792 + 4 * macro + 1] * 256), buff[65792 + 4 * macro + 2], buff[65792 + 4 * macro + 3], out len), 0, len);
                                                    previewCom.Write(buff, 65536 + 8192 * macro + 272, buff[65792 + 4 * macro] + (buff[65792 + 4 * macro + 1] * 256));
                                                }
                                            }
                                        }
                                        //macro switch
                                        for (int sw = 0; sw < 64; sw++)
                                        {
                                            previewCom.Write(GT.memorySwSetting(sw, buff[131072 + sw], out len), 0, len);
                                        }
                                        previewCom.Write(GT.userSetupModeOut(out len), 0, len);
                                        (sender as BackgroundWorker).ReportProgress(100);
                                        break;
                                    case 65535:
                                        MessageBox.Show("No macro found!");
                                        break;
                                    default:
                                        MessageBox.Show("Macro Flash error!");
                                        break;
                                }
                            }
                            else
                            {
                                //F22p
                                int macroBlockStart = FindActivePMacroBlock_F220(buff);
                                // Here the flag offsets give 0 or 32768, and each of eight macros
                                // has an 8-byte header whose bytes 4 and 5 carry the parameters.
                                switch (macroBlockStart)
                                {
                                    case 0:
                                        previewCom.Write(GT.userSetupModeIn(out len), 0, len);
                                        for (int macro = 0; macro < 8; macro++)
                                        {
                                            if (buff[256 + (macro * 8)] > 0 || buff[256 + (macro * 8) + 1] > 0)
                                            {
                                                if (buff[(256 + (macro * 8))] != 0xff && buff[256 + (macro * 8) + 1] != 0xff)
                                                {
                                                    previewCom.Write(GT.FromMacroDefineHeader(macro + 1, buff[256 + 8 * macro] + (buff[256 + 8 * macro + 1] * 256), buff[256 + 8 * macro + 4], buff[256 + 8 * macro + 5], out len), 0, len);
                                                    // In this layout macro data is taken from 65536 +
                                                    // 8192 * macro in both cases, which for macro 3 is
                                                    // 90112.
                                                    previewCom.Write(buff, 65536 + 8192 * macro, buff[256 + 8 * macro] + (buff[256 + 8 * macro + 1] * 256));
                                                }
                                            }
                                        }
                                        //macro switch
                                        for (int sw = 0; sw < 64; sw++)
                                        {
                                            previewCom.Write(GT.memorySwSetting(sw, buff[131072 + sw], out len), 0, len);
                                        }
                                        previewCom.Write(GT.userSetupModeOut(out len), 0, len);
                                        (sender as BackgroundWorker).ReportProgress(100);
                                        break;
                                    case 32768:
                                        previewCom.Write(GT.userSetupModeIn(out len), 0, len);
                                        for (int macro = 0; macro < 8; macro++)
                                        {
                                            // Headers for the block at 32768 start at 32768 + 256
                                            // = 33024.
                                            if (buff[33024 + (macro * 8)] > 0 || buff[33024 + (macro * 8) + 1] > 0)
                                            {
                                                if (buff[33024 + (macro * 8)] != 0xff && buff[33024 + (macro * 8) + 1] != 0xff)
                                                {
                                                    previewCom.Write(GT.FromMacroDefineHeader(macro + 1, buff[33024 + 8 * macro] + (buff[33024 + 8 * macro + 1] * 256), buff[33024 + 8 * macro + 4], buff[33024 + 8 * macro + 5], out len), 0, len);
                                                    previewCom.Write(buff, 65536 + 8192 * macro, buff[33024 + 8 * macro] + (buff[33024 + 8 * macro + 1] * 256));
                                                }
                                            }
                                        }                                        
                                        for (int sw = 0; sw < 64; sw++)
                                        {
                                            previewCom.Write(GT.memorySwSetting(sw, buff[131072 + sw], out len), 0, len);
                                        }
                                        previewCom.Write(GT.userSetupModeOut(out len), 0, len);
                                        (sender as BackgroundWorker).ReportProgress(100);
                                        break;
                                    case 65535:
                                        MessageBox.Show("No macro found!");
                                        break;
                                    default:
                                        MessageBox.Show("Macro Flash error!");
                                        break;
                                }
                            }
                        }
                    }
                    //  FINISHED SECUENCE, GET OUT.
                    MessageBox.Show(sCaption, "GT-Clone", MessageBoxButton.OK);
                    (sender as BackgroundWorker).ReportProgress(0);
                    Thread.Sleep(100);
                    previewCom.Close();
                    previewCom.Dispose();
                }
                else
                {
                    previewCom.Close();
                    previewCom.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns true as soon as one of the first size bytes differs from 0xFF, and false when
        /// all are 0xFF. A size of zero gives false.
        /// </summary>
        private bool VerifyAllFF(byte[] buff, int size)
        {
            for (int i = 0; i < size; i++)
            {
                if (buff[i] != 0xff)
                {
                    return true;
                }
            }
            return false;
        }        
        
        /// <summary>
        /// Finds the active 64 KiB macro block by a flag byte equal to 1 at offset 0xFF00 of each
        /// block, and prefers block 0 when both are set. The result is the block offset in data, or
        /// 65535 when neither flag is set.
        /// </summary>
        private int FindActivePMacroBlock(byte[] data)
        {
            if (data[0xff00] == 1)
            {
                return 0;
            }
            else if( data[0x1ff00] == 1)
            {
                return 65536;
            }
            return 65535;
        }

        /// <summary>
        /// Works the same way for the later layout: a flag at 0x7F00 selects offset 0, a flag at
        /// 0xFF00 selects 32768, and 65535 means neither is set.
        /// </summary>
        private int FindActivePMacroBlock_F220(byte[] data)
        {
            if (data[0x00007F00] == 1)
            {
                return 0;
            }
            else if (data[0xff00] == 1)
            {
                return 32768;
            }
            return 65535;
        }

        /// <summary>
        /// Produces lowercase hex with no separators, so {0xAB, 0x01} gives ab01.
        /// </summary>
        public static string ByteArrayToString(byte[] ba)
        {
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString();
        }

        /// <summary>
        /// Produces the uppercase form of the same text, since the dashes are removed, so {0xAB,
        /// 0x01} gives AB01.
        /// </summary>
        public static string ByteArrayToString2(byte[] ba)
        {
            return BitConverter.ToString(ba).Replace("-", "");
        }

        /// <summary>
        /// Compares only the first 29 bytes, and both arrays must hold at least that many. For
        /// records built as in checkCommport, those bytes are B, the boot version, the firmware
        /// version, Type= and the first 12 of the 15 type characters.
        /// </summary>
        public static bool ModuleTypeCheck(byte[] ConnectedModule, byte[] TargetModule)
        {
            for (int i = 0; i < 29; i++)
            {
                if (ConnectedModule[i] != TargetModule[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Answering No cancels the close. The handler does nothing to a worker that is still
        /// running.
        /// </summary>
        private void CloneWindow_Closing(object sender, CancelEventArgs e)
        {
            if (task_in_progress || memoryCopyinProgress)
            {
                if (MessageBox.Show("Task in progress. Do you want to close GT-Clone?", "GT-Clone", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
                {
                    e.Cancel = true;
                }
            }
        }

    }
}
