using UnityEngine;
using System.Collections;
using System;

public partial class Game : MonoBehaviour
{
    // BARE DECLARATIONS (issue 7) - to be written
    private static string Md5Sum(string strToEncrypt) { throw new NotImplementedException(); }
    private static string PlatformParam() { throw new NotImplementedException(); }
    private IEnumerator GetWWWData() { throw new NotImplementedException(); }
    private IEnumerator WWWSearch() { throw new NotImplementedException(); }
    private IEnumerator WWWPublish() { throw new NotImplementedException(); }
    private IEnumerator WWWRePublish() { throw new NotImplementedException(); }
    private IEnumerator WWWTopchart() { throw new NotImplementedException(); }
}
