/*
 * A pair of delegates for converting an object to a string and a string back to an object.
 */
namespace fastJSON
{
    public delegate string Serialize(object data);
    public delegate object Deserialize(string data);
}
