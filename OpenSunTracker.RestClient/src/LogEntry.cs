/*
 * Pairs a title with a publication date, both as text and starting empty. ReadRss fills one for
 * each feed item.
 */
namespace OpenSunTracker.RestClient
{
    public class LogEntry
    {
        public LogEntry()
        {
            Title = string.Empty;
            PublicationDate = string.Empty;
        }

        public string Title { get; set; }
        public string PublicationDate { get; set; }

        public override string ToString()
        {
            return "Title: " + Title + " | PubDate: "+ PublicationDate;
        }
    }
}
