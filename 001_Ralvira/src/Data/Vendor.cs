/*
 * Adds vendor details to the inherited Contact members: three string properties, each read and
 * written straight through its own private field with no checks, so null or empty values are
 * stored as given.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Web;
using Newtonsoft.Json.Linq;
using System.Web.UI;
using System.Web.Management;
using Newtonsoft.Json;
using Ralvira.Data;
using Newtonsoft.Json.Converters;
namespace Ralvira.Data{
	/// <summary>
	/// Marks the type so runtime serializers will accept it; its fields, including those inherited
	/// from Contact, go along.
	/// </summary>
	[System.Serializable]
public class Vendor : Ralvira.Data.Contact{
#region Properties
		private string vendorNumber;
		public virtual string VendorNumber{
			get {return vendorNumber;}
			set {vendorNumber = value;}
		}
		private string printNameOnCheck;
		public virtual string PrintNameOnCheck{
			get {return printNameOnCheck;}
			set {printNameOnCheck = value;}
		}
		private string defaultTerms;
		public virtual string DefaultTerms{
			get {return defaultTerms;}
			set {defaultTerms = value;}
		}
#endregion
		/// <summary>
		/// Sets nothing, so all three fields stay null until assigned.
		/// </summary>
		public Vendor(){
		}
	}
}
