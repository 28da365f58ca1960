// Stand-in for the UUnit in-game unit-test runner: a test case runs each public method whose name
// starts with Test; the suite counts passes and failures and lists each failure's message.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

public class UUnitAssertException : Exception
{
    public UUnitAssertException(string message) : base(message) { }
}

public class UUnitAssert
{
    public static new void Equals(object wanted, object got) { Equals(wanted, got, null); }
    public static void Equals(object wanted, object got, string message)
    {
        if (wanted == null ? got != null : !wanted.Equals(got))
            throw new UUnitAssertException((message ?? "Not equal") + ": expected " + wanted + " but was " + got);
    }
    public static void True(bool value, string message)
    {
        if (!value) throw new UUnitAssertException(message);
    }
    public static void IsNotNull(object value) { if (value == null) throw new UUnitAssertException("Expected not null"); }
}

public class UUnitTestCase
{
    internal void Run(UUnitTestResult result)
    {
        foreach (MethodInfo m in GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .Where(m => m.Name.StartsWith("Test") && m.GetParameters().Length == 0))
        {
            try
            {
                m.Invoke(this, null);
                result.passed++;
            }
            catch (TargetInvocationException e)
            {
                result.failures.Add(GetType().Name + "." + m.Name + ": " + e.InnerException.Message);
            }
        }
    }
}

public class UUnitTestResult
{
    internal int passed;
    internal readonly List<string> failures = new List<string>();

    public string Summary()
    {
        var sb = new StringBuilder();
        sb.Append((passed + failures.Count) + " tests run, " + passed + " passed, " + failures.Count + " failed");
        foreach (string f in failures) sb.Append("\n" + f);
        return sb.ToString();
    }
}

public class UUnitTestSuite
{
    readonly List<UUnitTestCase> cases = new List<UUnitTestCase>();

    public void Add(UUnitTestCase testCase) { cases.Add(testCase); }

    public UUnitTestResult RunAll()
    {
        var result = new UUnitTestResult();
        foreach (UUnitTestCase c in cases) c.Run(result);
        return result;
    }
}
