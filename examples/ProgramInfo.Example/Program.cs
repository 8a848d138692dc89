using GalaSoft.MvvmLight.Messaging;
using ProgramInfo.Entity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace ProgramInfo.Example
{
    /// <summary>
    /// A host's part: the ProgramFile for the sample firmware beside the program, the remark
    /// message, and ProgramDetailWindow.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var programFile = new ProgramFile
            {
                FileName = "T1000_V4.6.2.rbf",
                FileIniPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Firmware.ini"),
                MCUVersion = "V4.6.2",
                MCUNote = "主控程序",
                FPGAVersion = "V2.1.0",
                FPGANote = "逻辑程序",
                Remark = "样例固件"
            };
            // A host would store the new remark; the example shows the message.
            Messenger.Default.Register<Dictionary<string, string>>(programFile, "ProgramFile.EditRemark",
                message => MessageBox.Show(message["msg"]));
            new Application().Run(new ProgramDetailWindow(programFile));
        }
    }
}
