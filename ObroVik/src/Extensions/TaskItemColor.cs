/*
 * Four colors for an item's normal, selected and pressed looks and its border.
 */
using System.Drawing;

namespace ObroVik.Extensions
{
  internal struct TaskItemColor
  {
    public Color Background;
    public Color Selected;
    public Color Pressed;
    public Color Border;
  }
}
