' Stand-in for the JSONParse script and UnityScript's Array: JSONParse.JSONParse reads JSON text (through
' MiniJSON) into Hashtables for objects and UnityScript.Lang.Array for arrays. A member named as its class,
' which C# cannot declare, is why this file is Visual Basic.
Imports System.Collections

Namespace UnityScript.Lang
    Public Class Array
        Inherits ArrayList
    End Class
End Namespace

Public Class JSONParse
    Public Shared Function JSONParse(text As String) As Object
        Return Arrays(MiniJSON.jsonDecode(text))
    End Function

    Private Shared Function Arrays(value As Object) As Object
        If TypeOf value Is ArrayList Then
            Dim result As New UnityScript.Lang.Array()
            For Each item As Object In DirectCast(value, ArrayList)
                result.Add(Arrays(item))
            Next
            Return result
        End If
        If TypeOf value Is Hashtable Then
            Dim table As Hashtable = DirectCast(value, Hashtable)
            For Each key As Object In New ArrayList(table.Keys)
                table(key) = Arrays(table(key))
            Next
        End If
        Return value
    End Function
End Class
