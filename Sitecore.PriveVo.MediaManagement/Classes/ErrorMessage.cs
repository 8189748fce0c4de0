/*
 * Holds an error's title and message text, set by the constructor and writable later through
 * internal setters.
 */
namespace Sitecore.PriveVo.MediaManagement.Classes
{
    class ErrorMessage
    {
        internal ErrorMessage(string title, string message)
        {
            Title = title;
            Message = message;
        }
        internal string Title { get; set; }
        internal string Message { get; set; }
    }
}
