/*
 * Presents a one-based, inclusive page range of another paginator as its own zero-based pages,
 * adding the range start to each index.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;

namespace MITALOR.ViewModel
{
  public class PageRangeDocumentPaginator : DocumentPaginator
  {

    public PageRangeDocumentPaginator(DocumentPaginator paginator, PageRange pageRange)
    {
      _startIndex = pageRange.PageFrom - 1;
      _endIndex = pageRange.PageTo - 1;
      _paginator = paginator;

      // The end is clamped to the inner document: range 3 to 10 on a 6-page document gives indices
      // 2 to 5, which is four pages.
      _endIndex = Math.Min(_endIndex, _paginator.PageCount - 1);
    }

    #region Public Properties

    public override bool IsPageCountValid { get { return true; } }

    /// <summary>
    /// Returns zero when the range starts past the last page or ends before it starts.
    /// </summary>
    public override int PageCount
    {
      get
      {
        if (_startIndex > _paginator.PageCount - 1)
          return 0;

        if (_startIndex > _endIndex)
          return 0;

        return _endIndex - _startIndex + 1;
      }
    }

    public override System.Windows.Size PageSize
    {
      get { return _paginator.PageSize; }
      set { _paginator.PageSize = value; }
    }

    public override IDocumentPaginatorSource Source
    {
      get { return _paginator.Source; }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// There is no bounds check: page 0 maps to inner page _startIndex.
    /// </summary>
    public override DocumentPage GetPage(int pageNumber)
    {
      return _paginator.GetPage(pageNumber + _startIndex);
    }

    #endregion

    #region Private Members
    private int _startIndex;
    private int _endIndex;
    private DocumentPaginator _paginator;

    #endregion

  }
}
