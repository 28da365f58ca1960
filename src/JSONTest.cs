/*
 * Round-trip tests for the MiniJson helpers. One test parses a literal JSON string into a
 * Hashtable. The other builds the same structure by hand, serializes it with toJson and parses it
 * back. Every resulting table goes through the same ValidateData checks.
 */
using System;
using System.Collections;

public class JSONTest : UUnitTestCase 
{
	public JSONTest()
	{
	}

	public void TestSimple()
	{
	    // The literal includes a tab after the opening brace, a string array, a nested object and
	    // a bare number, so whitespace, arrays, objects and numbers are all exercised.
	    Hashtable hashtable =  MiniJsonExtensions.hashtableFromJson("{\t\"test\":\"hello world\",\"arraytest\": [\"1\",\"2\",\"3\"],\"objecttest\": {\"name\":\"some object\"}, \"number\":42}");
	    ValidateData(hashtable);	
    }

	private void ValidateData(Hashtable hashtable)
	{
	    UUnitAssert.Equals(hashtable["test"], "hello world");
	    ArrayList array =  (ArrayList)hashtable["arraytest"];
        UUnitAssert.Equals(array[0], "1");
        UUnitAssert.Equals(array[1], "2");
        UUnitAssert.Equals(array[2], "3");
        UUnitAssert.Equals((float)array.Count, 3.0f);
	    Hashtable objectTest = (Hashtable)hashtable["objecttest"];
	    UUnitAssert.Equals(objectTest["name"], "some object");
	    // The parsed number must be a double: the type of 42.0 is compared with the type of the
	    // stored value, so a parsed int or float would fail.
	    UUnitAssert.Equals(42.0.GetType(), hashtable["number"].GetType());
	    UUnitAssert.Equals(42.0, hashtable["number"]);
	}

    public void TestToJSON(){
	    Hashtable data = new Hashtable();	
	    data.Add("test", "hello world");
	    ArrayList array =  new ArrayList();
	    array.Add("1");
	    array.Add("2");
	    array.Add("3");
	    data.Add("arraytest", array);
	    Hashtable objectTest = new Hashtable();	
	    objectTest.Add("name", "some object");
	    data.Add("objecttest", objectTest);
	    // Stored as the double 42.0 so that the hand-built table also passes the double type check
	    // before it is serialized.
	    data.Add("number", 42.0);
	    ValidateData(data);
	    // The original table is validated before serializing, so a failure after this point points
	    // at toJson or the parser, not at the test data.
	    string json = data.toJson();
	    Hashtable hashtable =  MiniJsonExtensions.hashtableFromJson(json);
	    ValidateData(hashtable);
	}
}
