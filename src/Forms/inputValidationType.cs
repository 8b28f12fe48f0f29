/*
 * Names the kinds of value an input can be validated as.
 */
namespace WashGUI_ArcMap10.Forms
{
  public enum inputValidationType
    {
    validString,
    validDate,
    validDouble,
    validInteger
    }
}
