/*
 * Platform-specific contract for querying whether battery optimizations are enabled.
 */
namespace GarveLor.Helpers
{
    public interface IBatteryInfo
    {
        void StartSetting();

        bool CheckIsEnableBatteryOptimizations();
    }
}
