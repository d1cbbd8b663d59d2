#pragma warning disable 169
#pragma warning disable 414
#pragma warning disable 219
#pragma warning disable 168

using UnityEngine;
using System.Xml.Serialization;


#pragma warning restore 219
#pragma warning restore 168
