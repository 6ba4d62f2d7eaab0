// Stand-in for the maker's library PrinoVex (namespace PrinoVex.Gadgets), which can't be had: the choices of
// buttons and icons of an alert.
namespace PrinoVex.Gadgets
{
    public enum Choice { OK, YESNO }

    public enum IconType { INFORMATION, QUESTION }
}
