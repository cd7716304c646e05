// Stand-in for the SVGImage control package, which the package registry here does not serve.
// The library only tests for this type among a button's content and resources (enable_control
// in wpf_dtbmgr.cs), so this is a bare WPF control of that name: it draws nothing.
namespace SVGImage.SVG
{
    public class SVGImage : System.Windows.Controls.Control
    {
    }
}
