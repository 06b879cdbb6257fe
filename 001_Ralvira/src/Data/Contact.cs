/*
 * Holds a contact's enabled flag, names, phone, email, fax and postal Address as virtual
 * properties over private fields; nothing is checked, so any value, null included, is kept as
 * given.
 */
namespace Ralvira.Data{
	/// <summary>
	/// A person or company that the service keeps. Binary serialization stores the private
	/// fields below, so renaming them breaks reading stored records.
	/// </summary>
	[System.Serializable]
public class Contact{
#region Properties
		/// <summary>
		/// Starts false, so a contact made by the empty constructor is disabled until Enabled is
		/// set.
		/// </summary>
		private bool enabled;
		public virtual bool Enabled{
			get {return enabled;}
			set {enabled = value;}
		}
		private string companyName;
		public virtual string CompanyName{
			get {return companyName;}
			set {companyName = value;}
		}
		private string firstName;
		public virtual string FirstName{
			get {return firstName;}
			set {firstName = value;}
		}
		private string middleName;
		public virtual string MiddleName{
			get {return middleName;}
			set {middleName = value;}
		}
		private string lastName;
		public virtual string LastName{
			get {return lastName;}
			set {lastName = value;}
		}
		private string phoneNumber;
		public virtual string PhoneNumber{
			get {return phoneNumber;}
			set {phoneNumber = value;}
		}
		private string email;
		public virtual string Email{
			get {return email;}
			set {email = value;}
		}
		private string faxNumber;
		public virtual string FaxNumber{
			get {return faxNumber;}
			set {faxNumber = value;}
		}
		/// <summary>
		/// The Address object is serialized along with the contact, so Address must stay marked
		/// Serializable; a null AddressInfo is stored as null.
		/// </summary>
		private Address addressInfo;
		public virtual Address AddressInfo{
			get {return addressInfo;}
			set {addressInfo = value;}
		}
#endregion
		public Contact(){
		}
	}
}
