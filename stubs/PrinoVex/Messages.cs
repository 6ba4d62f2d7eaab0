// Stand-in for the maker's library PrinoVex (class Messages), which can't be had: the texts of the alerts.
namespace PrinoVex
{
    public static class Messages
    {
        public const string SELECT_MACHINE = "Please select at least one machine to search.";
        public const string SEARCH_COMPLETE = "The search is complete.";
        public const string COPY_COMPLETE = "The copy is complete.";
        public const string STOP_SEARCH = "Do you want to stop the search?";
        public const string STOP_COPY = "Do you want to stop the copy?";
        public const string PURCHASE_FULL_VERSION = "Copying files needs the full version. Please buy the full version.";
        public const string SELECT_FILES_TO_COPY = "Please select the files to copy.";
        public const string SAVE_AS_CSV_SUCCESSFULL = "The result was saved as a CSV file.";
        public const string CLOSE_CONFIRM = "Do you want to exit?";
    }
}
