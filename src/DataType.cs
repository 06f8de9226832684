/*
 * Declares an empty public class with no fields, constructors or methods.
 */
using UnityEngine;

public class DataType
{
}
