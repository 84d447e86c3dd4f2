/*
 * Five colors for a menu's background, its items' background, icon area, border and selected
 * state.
 */
using System.Drawing;

namespace ObroVik.Extensions
{
  internal struct MenuColor
  {
    public Color Background;
    public Color ItemBackground ;
    public Color ItemIconArea ;
    public Color ItemBorder ;
    public Color ItemSelected ;
  }
}
