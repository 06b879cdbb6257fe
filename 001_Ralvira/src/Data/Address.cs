namespace Ralvira.Data{
	/// <summary>
	/// A contact's postal address, stored with the contact by binary serialization.
	/// </summary>
	[System.Serializable]
public class Address{
#region Properties
		private string address1;
		public virtual string Address1{
			get {return address1;}
			set {address1 = value;}
		}
		private string city;
		public virtual string City{
			get {return city;}
			set {city = value;}
		}
		private string state;
		public virtual string State{
			get {return state;}
			set {state = value;}
		}
		private string zip;
		public virtual string Zip{
			get {return zip;}
			set {zip = value;}
		}
#endregion
		public Address(){
		}
	}
}
