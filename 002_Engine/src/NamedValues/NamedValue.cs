/*
 * Defines a small value pair that ties an integer identifier to a string.
 */
namespace NamedValues;


internal struct NamedValue
{
    public int Id;
    public string Value;

    public NamedValue(int id, string value)
    {
        Id = id;
        Value = value;
    }
}
