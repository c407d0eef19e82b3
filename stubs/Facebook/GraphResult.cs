// Stand-in for the Facebook SDK's graph answer (Facebook.Unity): the user's fields, or the picture.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public class GraphResult
    {
        public IDictionary<string, object> ResultDictionary;
        public Texture2D Texture;
    }
}
