/*
 * Maps each row of the dbo.[User] table for LINQ to SQL, with one property per column and a
 * private backing field named in the Storage attribute. A setter does nothing when the value is
 * unchanged. Otherwise it raises PropertyChanging, stores the value, and then raises
 * PropertyChanged with the property name. A DataContext tracking this object uses those two events
 * to know which rows to update on SubmitChanges.
 */
namespace EadTermProject.Models
{
    using System;
    using System.ComponentModel;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.[User]")]
    public class User : INotifyPropertyChanging, INotifyPropertyChanged
    {

        /// <summary>
        /// One shared instance is passed for every changing event, so no new object is built per
        /// change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _Id;

        private string _UserName;

        private string _Email;

        private string _Password;

        private string _Role;

        private string _Status;

        private System.DateTime _Dob;

        private string _Gender;
        /// <summary>
        /// The parameterless constructor lets LINQ to SQL create the object when it materializes
        /// query results.
        /// </summary>
        public User()
        {
        }

        /// <summary>
        /// The database generates Id as an identity, and AutoSync.OnInsert copies the new value
        /// back into this object after the insert is submitted, so Id is 0 until then.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Id", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                // Skipping equal values avoids raising events, and so avoids marking the row
                // changed, when a property is set to the value it already holds.
                if ((this._Id != value))
                {
                    // Changing is raised before the field is written, so a tracker can record the
                    // old state first.
                    this.SendPropertyChanging();
                    this._Id = value;
                    this.SendPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// The column is NOT NULL and holds up to 50 characters, so the database rejects a null
        /// UserName or longer text.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_UserName", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string UserName
        {
            get
            {
                return this._UserName;
            }
            set
            {
                if ((this._UserName != value))
                {
                    this.SendPropertyChanging();
                    this._UserName = value;
                    this.SendPropertyChanged("UserName");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Email", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Email
        {
            get
            {
                return this._Email;
            }
            set
            {
                if ((this._Email != value))
                {
                    this.SendPropertyChanging();
                    this._Email = value;
                    this.SendPropertyChanged("Email");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Password", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Password
        {
            get
            {
                return this._Password;
            }
            set
            {
                if ((this._Password != value))
                {
                    this.SendPropertyChanging();
                    this._Password = value;
                    this.SendPropertyChanged("Password");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Role", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Role
        {
            get
            {
                return this._Role;
            }
            set
            {
                if ((this._Role != value))
                {
                    this.SendPropertyChanging();
                    this._Role = value;
                    this.SendPropertyChanged("Role");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Status", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                if ((this._Status != value))
                {
                    this.SendPropertyChanging();
                    this._Status = value;
                    this.SendPropertyChanged("Status");
                }
            }
        }

        /// <summary>
        /// The column is SQL Date, so only the date part of this DateTime is stored.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Dob", DbType = "Date NOT NULL")]
        public System.DateTime Dob
        {
            get
            {
                return this._Dob;
            }
            set
            {
                if ((this._Dob != value))
                {
                    this.SendPropertyChanging();
                    this._Dob = value;
                    this.SendPropertyChanged("Dob");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Gender", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Gender
        {
            get
            {
                return this._Gender;
            }
            set
            {
                if ((this._Gender != value))
                {
                    this.SendPropertyChanging();
                    this._Gender = value;
                    this.SendPropertyChanged("Gender");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            // Copying the handler to a local keeps it from becoming null between the check and the
            // call if a subscriber detaches meanwhile.
            var Handler = PropertyChanging;
            if ((Handler != null))
            {
                Handler(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            var Handler = PropertyChanged;
            if ((Handler != null))
            {
                // Each changed event gets a new args object carrying the property name, unlike the
                // shared changing args.
                Handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
