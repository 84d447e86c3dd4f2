/*
 * Region states start at 1 (Normal 1, Hidden 2, Minimized 3), so an unset value of 0 matches no
 * member.
 */
namespace ObroVik.XL
{
  public enum OBDELIXRegionState {Normal = 1, Hidden, Minimized}
}
