/*
 * Builds one file-entry control, passing the colour to its constructor and filling its labels and
 * fields from the given strings.
 */
namespace DownloadCenter.Classes
{
    class fileTypeControl_Handler
    {
        public CustomControls.File_Type_Control GeneratefileTypeControl(string type, string name, string size, string url, string date, string backgroundColor)
        {
            // The nested initializers set Content on the labels the control already exposes; they
            // do not replace those labels.
            return new CustomControls.File_Type_Control(backgroundColor)
            {
                setLblName = { Content = name },
                setLblSize = { Content = size },
                setLblDate = { Content = date },
                type = type,
                url = url
            };
        }
    }
}
