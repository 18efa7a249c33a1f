/*
 * Declares datagridbutton, an internal class with no members.
 */
using System.Windows;
using System.Windows.Controls;


namespace LanteLor.Pages
{
    class datagridbutton
    {
    }
}
