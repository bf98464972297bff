/*
 * Builds both DXF documents from one CreateModel3D instance. Model3D is called first because it
 * loads the data that Porticos then draws from. Each document is then offered for saving in turn
 * through a yes/no prompt and a file dialog. [STAThread] lets the Windows Forms dialogs run on the
 * main thread.
 */
using netDxf.Tables;
using System;
using netDxf;
using netDxf.Entities;

namespace _3DEDXF
{
    static class Program
    {

        [STAThread]
        static void Main()
        {
            #region Init

            DxfDocument model3D = new DxfDocument();
            DxfDocument elevations = new DxfDocument();

            CreateModel3D createModel = new CreateModel3D();

            createModel.Model3D(model3D);
            createModel.Porticos(elevations);

            System.Windows.Forms.SaveFileDialog save = new System.Windows.Forms.SaveFileDialog();
            System.Windows.Forms.SaveFileDialog save2 = new System.Windows.Forms.SaveFileDialog();
            save.Filter = "dxf (.dxf)|*.dxf|All Files (.)|*.*";
            save2.Filter = "dxf (.dxf)|*.dxf|All Files (.)|*.*";
            bool loop = true;

            while(loop)
            {
                // FileName stays empty until the dialog is confirmed, so a cancelled dialog brings
                // the prompt back; answering No or Cancel leaves the loop without saving.
                if (save.FileName != "")    // If the filename is ok
                {
                    loop = false;           // To exit the loop
                    model3D.Save(save.FileName);
                }
                else
                {
                    if (System.Windows.Forms.MessageBox.Show("Do you want to save 3D?", "Save 3D model", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)

                        save.ShowDialog();
                    else loop = false;
                }
            }
      
            loop = true;
            // Same prompt-and-save cycle for the elevation drawing, run whether or not the 3D
            // model was saved.
            while (loop)
            {
                if (save2.FileName != "")    // If the filename is ok
                {
                    loop = false;           // To exit the loop
                    elevations.Save(save2.FileName);
                }
                else
                {
                    if (System.Windows.Forms.MessageBox.Show("Do you want to save grid elevation views?", "Save elevations", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)

                        save2.ShowDialog();
                    else loop = false;
                }
            }
            #endregion
        }
    }
}
