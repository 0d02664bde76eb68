// Stand-in for the ScrollSnapRect paging script (a third-party UI helper): it keeps the current page
// of a paged scroll view.
using UnityEngine;

public class ScrollSnapRect : MonoBehaviour
{
    public int _currentPage;

    public void LerpToPage(int aPageIndex) { _currentPage = aPageIndex; }
}
