// Stand-in for System.Data.OracleClient.OracleType: only the member src/ uses (same value as the framework's).
namespace System.Data.OracleClient
{
    public enum OracleType
    {
        VarChar = 22,
    }
}
