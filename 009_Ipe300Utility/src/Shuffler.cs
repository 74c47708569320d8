using System.IO;
using System.Windows.Forms;

namespace Ipe300Utility
{
    /// <summary>
    /// The merge of the 2-way and 4-way shufflers.
    /// </summary>
    internal static class Shuffler
    {
        /// <summary>
        /// Writes blockSize bytes from each input in turn to the output until every input is used
        /// up; an input that has run out is passed over. Files split by the splitters come back as
        /// they were, a short last block included. The form's progress bar and label show 0 to
        /// 100 %.
        /// </summary>
        public static void shuffle(string[] inputPaths, string outputPath, int blockSize, ToolStripProgressBar progressBar, ToolStripStatusLabel percentLabel)
        {
            FileStream[] inputs = new FileStream[inputPaths.Length];
            long total = 0;
            for (int i = 0; i < inputPaths.Length; i++)
            {
                inputs[i] = new FileStream(inputPaths[i], FileMode.Open, FileAccess.Read);
                total += inputs[i].Length;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(outputPath)));
            BufferedStream output = new BufferedStream(new FileStream(outputPath, FileMode.Create, FileAccess.Write));
            try
            {
                byte[] block = new byte[blockSize];
                long done = 0;
                int lastPercent = -1;
                showProgress(progressBar, percentLabel, 0);
                while (done < total)
                {
                    foreach (FileStream input in inputs)
                    {
                        int read = input.Read(block, 0, blockSize);
                        output.Write(block, 0, read);
                        done += read;
                    }
                    int percent = (int)(100 * done / total);
                    if (percent != lastPercent)
                    {
                        lastPercent = percent;
                        showProgress(progressBar, percentLabel, percent);
                    }
                }
                showProgress(progressBar, percentLabel, 100);
            }
            finally
            {
                output.Close();
                foreach (FileStream input in inputs) input.Close();
            }
        }

        private static void showProgress(ToolStripProgressBar progressBar, ToolStripStatusLabel percentLabel, int percent)
        {
            progressBar.Value = percent;
            percentLabel.Text = progressBar.Value.ToString() + "%";
            Application.DoEvents();
        }
    }
}
