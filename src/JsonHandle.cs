/*
 * Declares an empty class whose parameterless constructor does nothing.
 */
using UnityEngine;
using LitJson;

public class JsonHandle  {

    public JsonHandle()
    {

    }

}
