/*
 * Stream kinds with explicit, non-contiguous codes; 12, 13, 19, 20 and 23 are unused. Several
 * sources have separate native and MJPEG members, and each variant is selected by its own code.
 */
namespace JalleNix
{
  public enum TipoStreamEnum
  {
    ONVIF = 0,
    HttpHosted = 1,
    HttpFree = 2,
    RstpStandard = 3,
    DvrHikvision = 4,
    CamHikvision = 5,
    Axis = 6,
    Milestone = 7,
    ONVIF_Dahua = 8,
    AxisCameraStation = 9,
    AxisTunnel = 10,
    DahuaDvr = 11,
    DvrHikvisionNative = 14,
    CamHikvisionNative = 15,
    GeovisionVms = 16,
    DvrDigieyeNative = 17,
    VisualToolsDvr = 18,
    DvrDahuaNative = 21,
    AxisHttpForced = 22,
    AxisGuardian = 24,
    DvrSafire = 25,
    Avigilon = 26,
    GeovisionVmsMjpg = 27,
    DvrSafireMjpg = 28,
    GeovisionVmsNative = 29,
    WisenetNvr = 30,
    WisenetNvrMjpg = 31,
    AylookNvr = 32,
  }
}
