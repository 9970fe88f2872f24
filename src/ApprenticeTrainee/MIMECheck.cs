namespace ApprenticeTrainee
{
    /// <summary>
    /// Tells an upload's type from its leading bytes, so a renamed file is not taken for what its
    /// name says.
    /// </summary>
    public static class MIMECheck
    {
        public static string GetMimeType(byte[] data, string fileName)
        {
            if (data != null && data.Length >= 4 && data[0] == 0x25 && data[1] == 0x50 && data[2] == 0x44 && data[3] == 0x46)
            {
                return "application/pdf";
            }
            if (data != null && data.Length >= 3 && data[0] == 0xFF && data[1] == 0xD8 && data[2] == 0xFF)
            {
                return "image/jpeg";
            }
            return "application/octet-stream";
        }
    }
}
