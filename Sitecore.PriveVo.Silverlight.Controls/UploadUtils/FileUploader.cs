/*
 * Uploads a stream to the file web service in 16 KB chunks, one at a time. UploadFile stores the
 * user, session and message details, then sends the first chunk. Each completion event without an
 * error sends the next chunk. The final chunk carries the extra data and the last-chunk flag. A
 * read that returns no bytes disposes the stream and closes the service channel.
 */
using System.IO;
using Sitecore.PriveVo.WebServices.Proxy;
using Sitecore.PriveVo.WebServices.Proxy.FileService;

namespace Sitecore.PriveVo.Silverlight.Controls.UploadUtils
{
  public class FileUploader
  {
    #region Private fields

    /// <summary>
    /// Bytes read per call. A 40,000-byte file goes out as 16,384, 16,384 and 7,232 bytes.
    /// </summary>
    private const int ChunkSize = 16384;
    private readonly FileServiceClient _fileService;
    private long _fileTotalLength;
    private long _sentDataLength;
    private bool _lastChunk;
    private bool _firstChunk = true;
    private string _userName;
    private string _sessionID;
    private string _userID;
    private string _email;
    private string _subject;
    private string _xml;
    private string _serviceUrl;
    private Stream _fileStream;

    #endregion

    #region Public properties

    public string FilePath { get; set; }

    public Stream FileStream
    {
      get
      {
        return _fileStream;
      }

      set
      {
        _fileStream = value;
        if (_fileStream != null)
          FileSize = _fileStream.Length;
      }
    }

    public double FileSize { get; private set; }
    public string FileName { get; set; }

    #endregion

    #region Constructors and destructors

    public FileUploader()
    {
      _fileService = ServiceHelper.FileService;
      if (_fileService == null)
        return;
      // Without a service client no handler is attached, and UploadFile then only stores its
      // arguments.
      _fileService.UploadFileChunkCompleted += UploadFileChunkCompleted;
    }

    #endregion

    #region Public methods

    public void UploadFile(string username, string xmlString, string sessionId, string userId, string emailString, string subjectString, string serviceUrlString, string fileNameString, Stream file)
    {
      // Null, empty, or larger-than-Int32 streams are ignored without any error or event.
      if (file != null && file.Length > 0 && file.Length <= int.MaxValue)
      {
        _userName = username;
        _xml = xmlString;
        _sessionID = sessionId;
        _userID = userId;
        _email = emailString;
        _subject = subjectString;
        _serviceUrl = serviceUrlString;
        FileName = fileNameString;
        FileStream = file;
        _fileTotalLength = FileStream.Length;
        _sentDataLength = 0;
        if (_fileService != null)
          UploadFileChunk();
      }
    }

    #endregion

    #region Private methods

    private void UploadFileChunk()
    {
      var chunk = new byte[ChunkSize];
      // The whole buffer is sent, and availableLength tells the service how many leading bytes are
      // real data.
      var availableLength = FileStream.Read(chunk, 0, chunk.Length);
      if (availableLength != 0)
      {
        _sentDataLength += availableLength;
        // Becomes true once the bytes sent equal the stream length. Only then are the XML,
        // subject, email and service URL sent; earlier chunks send empty strings.
        if (_sentDataLength == _fileTotalLength)
          _lastChunk = true;
        _fileService.UploadFileChunkAsync(FileName, chunk, availableLength, _userName, _userID, _sessionID, _lastChunk ? _xml : string.Empty, _lastChunk ? _subject : string.Empty, _lastChunk ? _email : string.Empty, _firstChunk, _lastChunk, _lastChunk ? _serviceUrl : string.Empty);
        _firstChunk = false;
      }
      else
      {
        // This is reached by the call after the last chunk completes, when Read returns 0.
        FileStream.Dispose();
        FileStream.Close();
        _fileService.ChannelFactory.Close();
      }
    }

    private void UploadFileChunkCompleted(object sender, UploadFileChunkCompletedEventArgs e)
    {
      // FilePath takes the service's path from each successful chunk, so it ends up holding the
      // value from the last one.
      if (e.Error == null && !e.Cancelled)
        FilePath = e.filePath;
      // An error stops the chain, and no further chunks are sent.
      if (e.Error == null)
        UploadFileChunk();
    }

    #endregion
  }
}
