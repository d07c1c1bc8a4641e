/*
 * Names the kinds of JSON writer token: nothing, object, array or member value.
 */
namespace CodeTitans.JSon
{
    public enum JSonWriterTokenType
    {
        Nothing,
        Object,
        Array,
        MemberValue
    }
}
