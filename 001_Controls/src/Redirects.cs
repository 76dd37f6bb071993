using System.Windows.Forms;
using NReco.VideoConverter;
using Ionic.Zip;
using System.Security.Cryptography.X509Certificates;
using CefSharp;
