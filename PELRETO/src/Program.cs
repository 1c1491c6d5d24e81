/*
 * Entry point: it refuses to start when another process with the same name is running from the
 * same executable path and shows msg013 instead; otherwise it opens formMain on this STA thread.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace PELRETO
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Processes are matched by name first and then by full executable path, so a copy of
            // the program in another folder can still start.
            Process myProcess = Process.GetCurrentProcess();

            //===| 常駐チェック |===================================================================================
            foreach (Process procObj in Process.GetProcessesByName(myProcess.ProcessName))
            {
                // 起動処理を停止するプロセスID以外は処理を抜ける
                if (procObj.Id != myProcess.Id)
                {
                    //exeの場所まで一致すればアラートを上げる
                    if (String.Compare(procObj.MainModule.FileName, myProcess.MainModule.FileName) == 0)
                    {
                        string szMessage = Properties.Resources.msg013;   //「２重起動できません」
                        string szCaption = Properties.Resources.msg000;

                        MessageBox.Show(szMessage, szCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);

                        // Returning from Main ends this instance before any form is created.
                        return;
                    }
                }
            }

            //===| アプリケーション起動設定 |========================================================================
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new formMain());
        }
    }
}
