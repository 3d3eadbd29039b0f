// Stand-ins for two outside types that the code only names: the native dialog plugin's
// MobileNativeDialog (fields of menu) and Unity Test Tools' UnityTest.TestResultState (ITestResult).
public class MobileNativeDialog { }

namespace UnityTest
{
	public enum TestResultState { }
}
