/*
 * Shows a configuration dialog that fills its controls from a binary file in the temp folder. On
 * Proceed, it copies the controls into a new Settings object, optionally writes that back to the
 * file, and closes. LoadSavedInfo fills _settings and AssignInfo pushes it into the controls;
 * RecordInfo replaces it before SaveInfo writes it.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace HLSLBluePlanet {
	public partial class InfoGetter : Form {
		/// <summary>
		/// Stays true unless Proceed is clicked, so closing the window any other way reports a
		/// quit.
		/// </summary>
		private Boolean _hasQuit = true ;
		private Settings _settings ;

		public InfoGetter() {
			InitializeComponent() ;

			// Handlers are attached before AssignInfo so that restoring saved values also sets
			// which combo boxes are enabled; the samples box is enabled only for Checked, not
			// Indeterminate.
			rbnFullscreen.CheckedChanged += delegate { cboResolution.Enabled = rbnFullscreen.Checked ; } ;
			chkFSAA.CheckStateChanged += delegate { cboFSAA.Enabled = chkFSAA.CheckState == CheckState.Checked ; } ;

			LoadSavedInfo() ;
			AssignInfo() ;

			btnProceed.Click += delegate {
				RecordInfo() ;
				if ( chkSaveInfo.Checked ) { SaveInfo() ; }
				Close() ;
				_hasQuit = false ;
			} ;
		}

		private String tempFilePath = Path.GetTempPath() + "HLSLBluePlanetInfo.dat";
		/// <summary>
		/// Written first and checked on load; a file starting with anything else is ignored and
		/// leaves _settings null.
		/// </summary>
		private const String fileHeader = "HLSLBluePlanetInfo1" ;

		private void LoadSavedInfo() {
			if ( File.Exists( tempFilePath ) ) {
				var fs = new FileStream( tempFilePath, FileMode.Open, FileAccess.Read ) ;

				try {
					var reader = new BinaryReader( fs ) ;
					// Fields are read in the exact order SaveInfo writes them: header, key, user,
					// fullscreen flag, then four enum values as Int32.
					if ( reader.ReadString() == fileHeader ) {
						var settings = new Settings() ;
						settings.betaKey = reader.ReadString() ;
						settings.betaUser = reader.ReadString() ;
						settings.isFullscreen = reader.ReadBoolean() ;
						settings.resolution = (FullscreenResolution)reader.ReadInt32() ;
						settings.usesFSAA = (ThreeState)reader.ReadInt32() ;
						settings.fsaaSamples = (FSAASamples)reader.ReadInt32() ;
						settings.usesVSync = (ThreeState)reader.ReadInt32() ;
						_settings = settings ;
					}
				} catch ( IOException e ) {
					// A truncated file raises EndOfStreamException, which is an IOException, so it
					// is reported here too.
					MessageBox.Show( "Error during file loading (\"" + e.Message + "\"). Settings will not be loaded." ) ;
				} finally {
					fs.Close() ;
					fs = null ;
				}
			}
		}
		private void SaveInfo() {
			FileStream fs = null ;

			try {
				fs = new FileStream( tempFilePath, FileMode.Create ) ;
				var writer = new BinaryWriter( fs ) ;
				writer.Write( fileHeader ) ;
				// Null strings become empty because BinaryWriter.Write(string) rejects null.
				writer.Write( _settings.betaKey ?? String.Empty ) ;
				writer.Write( _settings.betaUser ?? String.Empty ) ;
				writer.Write( _settings.isFullscreen ) ;
				writer.Write( (int)_settings.resolution ) ;
				writer.Write( (int)_settings.usesFSAA ) ;
				writer.Write( (int)_settings.fsaaSamples ) ;
				writer.Write( (int)_settings.usesVSync ) ;
				writer.Flush() ;
			} catch ( IOException e ) {
				MessageBox.Show( "Error during file saving (\"" + e.Message + "\"). Settings will not be saved." ) ;
			} finally {
				if ( fs != null ) { fs.Close() ; }
				fs = null ;
			}
		}
		private void RecordInfo() {
			_settings = new Settings() ;

			_settings.betaKey = txtKey.Text ;
			_settings.betaUser = txtUsername.Text ;
			_settings.isFullscreen = rbnFullscreen.Checked ;
			// An unselected combo box gives SelectedIndex -1, which is stored as that enum value.
			_settings.resolution = (FullscreenResolution)cboResolution.SelectedIndex ;
			_settings.usesFSAA = (ThreeState)chkFSAA.CheckState ;
			_settings.fsaaSamples = (FSAASamples)cboFSAA.SelectedIndex ;
			_settings.usesVSync = (ThreeState)chkVSync.CheckState ;
		}
		private void AssignInfo() {
			if ( _settings != null ) {
				txtKey.Text = _settings.betaKey ;
				txtUsername.Text = _settings.betaUser ;
				rbnFullscreen.Checked = _settings.isFullscreen ;
				cboResolution.SelectedIndex = (int)_settings.resolution ;
				cboFSAA.SelectedIndex = (int)_settings.fsaaSamples ;
				chkVSync.CheckState = (CheckState)_settings.usesVSync ;
				chkFSAA.CheckState = (CheckState)_settings.usesFSAA ;
			}
		}

		public Settings Settings { get { return _settings ; } }
		public Boolean HasQuit { get { return _hasQuit ; } }
	}
}
