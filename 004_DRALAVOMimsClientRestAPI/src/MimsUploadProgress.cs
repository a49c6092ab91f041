/*
 * Carries one upload progress report: a visibility flag, percent complete and status text.
 */
namespace DRALAVO.Mims.Client.RestAPI
{
    public class MimsUploadProgress
    {
        public MimsUploadProgress()
        {
        }

        public bool ProgressVisible { get; set; }
        public int PercentComplete { get; set; }
        public string Status { get; set; }
    }
}
