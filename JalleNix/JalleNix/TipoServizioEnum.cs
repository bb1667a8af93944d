/*
 * Video service integrations keyed by explicit codes, with Nessuno at zero and the value 10
 * unused.
 */
namespace JalleNix
{
  public enum TipoServizioEnum
  {
    Nessuno = 0,
    Axis = 1,
    HikvisionCam = 2,
    HikvisionNvr = 3,
    Milestone = 4,
    AxisCameraStation = 5,
    DahuaDvr = 6,
    GeovisionVms = 7,
    AxisFtp = 8,
    AxisGuardian = 9,
    SafireNvr = 11,
    Avigilon = 12,
    WisenetNvr = 13,
    AylookNvr = 14,
  }
}
