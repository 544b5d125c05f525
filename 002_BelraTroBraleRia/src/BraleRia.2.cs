/*
 * Holds one estimation project in memory: the choice data file path, the attribute table with its
 * interactions, the task list, constraints, respondent filters, prior settings and run settings,
 * plus a dirty flag. A project is either built from a set of legacy input files by Import, or read
 * from an XML project file by Load. Editors then change it through the many Get/Set pairs, which
 * set the dirty flag on a real change and return it. Save serializes a Params snapshot, and
 * QueryErrors lists problems. The static Estimate reloads a saved project from disk, feeds it and
 * the respondents' data to a build engine that writes a temporary work file, then runs the
 * estimation engine on that file.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using BelraTro.NorraRo;

namespace BelraTro.BraleRia
{
	//
	// IBraleRia
	//
	public class BraleRia : IBraleRia, IChoiceData, IAttributeInfo, IAttributeLevelInfo, IAttributeInteractionInfo, IChoiceTaskInfo, IEstimationSettings, IAdvEstimationSettings, IConstraints, IRespondentFilters, IPriorCovarianceMatrix, IExportLegacyFiles
	{

		// Old private data structure
		private BraleRiaParams_v4_0_0 Params
		{
			// Builds a new snapshot on every read, for Save to serialize. The setting structs turn
			// into plain numbers and flags through their implicit conversion operators, so the
			// snapshot holds only values and not the Default, Min or Max bounds.
			get
			{
				BraleRiaParams_v4_0_0 par = new BraleRiaParams_v4_0_0();
				par.DataFile					= this.strDataFile;
				par.AttributeTable				= this.oAttributeTable;
				par.TaskList					= this.oTaskList;
				par.NumBurnInIterations			= this.iNumBurnInIterations;
				par.NumSavedDraws				= this.iNumSavedDraws;
				par.SkipDraw					= this.iSkipDraw;
				par.SkipLog						= this.iSkipLog;
				par.SaveDraws					= this.bSaveDraws;
				par.TaskWeight					= this.dTaskWeight;
				par.EstimateNoneIfPresent		= this.bEstimateNoneIfPresent;
				par.ConstraintList				= this.oConstraintList;
				par.RespondentFilterList		= this.oRespondentFilterList;
				par.VariableCoding				= this.enumVariableCoding;
				par.UseSmartStart				= this.bUseSmartStart;
				par.PriorDegreesOfFreedom		= this.iPriorDegreesOfFreedom;
				par.PriorVariance				= this.dPriorVariance;
				par.PriorCovarianceMatrix		= this.oPriorCovarianceMatrix;
				par.RandomSeed					= this.iRandomSeed;
				par.Notes						= this.strNotes;
				return par;
			}
			// Copies a deserialized snapshot back in. Each setting receives only its Value, so the
			// Default, Min and Max fixed by the field initializers below survive. A value out of
			// range read from disk is kept as is and only reported later by QueryErrors.
			set
			{
				this.strDataFile				= value.DataFile;
				this.oAttributeTable			= value.AttributeTable;
				this.oTaskList					= value.TaskList;
				// Assigning through .Value works because each setting is a mutable struct stored
				// in a field. If these fields became properties the compiler would reject the
				// assignment. Copying a setting to a local first would change only the copy.
				this.iNumBurnInIterations.Value	= value.NumBurnInIterations;
				this.iNumSavedDraws.Value		= value.NumSavedDraws;
				this.iSkipDraw.Value			= value.SkipDraw;
				this.iSkipLog.Value				= value.SkipLog;
				this.bSaveDraws.Value			= value.SaveDraws;
				this.dTaskWeight.Value			= value.TaskWeight;
				this.bEstimateNoneIfPresent.Value = value.EstimateNoneIfPresent;
				this.oConstraintList			= value.ConstraintList;
				this.oRespondentFilterList		= value.RespondentFilterList;
				this.enumVariableCoding			= value.VariableCoding;
				this.bUseSmartStart.Value		= value.UseSmartStart;
				this.iPriorDegreesOfFreedom.Value = value.PriorDegreesOfFreedom;
				this.dPriorVariance.Value		= value.PriorVariance;
				this.oPriorCovarianceMatrix		= value.PriorCovarianceMatrix;
				this.iRandomSeed.Value			= value.RandomSeed;
				this.strNotes					= value.Notes;
			}
		}
		private string					strDataFile				= string.Empty;
		private AttributeTable			oAttributeTable			= new AttributeTable();
		private ChoiceTaskList			oTaskList				= new ChoiceTaskList();
		/// <summary>
		/// Each IntegerSetting takes default, minimum and maximum in that order. The value starts
		/// at the default and Valid checks min &lt;= value &lt;= max inclusively, so burn-in
		/// accepts 0 through 1000000.
		/// </summary>
		private IntegerSetting			iNumBurnInIterations	= new IntegerSetting(10000, 0, 1000000);
		/// <summary>
		/// Saved draws must be at least 1, unlike burn-in, which may be 0.
		/// </summary>
		private IntegerSetting			iNumSavedDraws			= new IntegerSetting(10000, 1, 100000);
		private IntegerSetting			iSkipDraw				= new IntegerSetting(5, 1, 100);
		private IntegerSetting			iSkipLog				= new IntegerSetting(100, 1, 100000);
		private BooleanSetting			bSaveDraws				= new BooleanSetting(false);
		/// <summary>
		/// Task weight is used only for constant-sum data; Estimate sends 1 to the engine for any
		/// other data.
		/// </summary>
		private DoubleSetting			dTaskWeight				= new DoubleSetting(5.0, 1.0, 10.0);
		private BooleanSetting			bEstimateNoneIfPresent	= new BooleanSetting(true);
		private ConstraintList			oConstraintList			= new ConstraintList();
		private RespondentFilterList	oRespondentFilterList	= new RespondentFilterList();
		/// <summary>
		/// Has no initializer, so a new project starts with the enum's default member until Load
		/// fills it or an imported SET file sets Effects or Dummy. GetVariableCoding nevertheless
		/// reports Effects as the default.
		/// </summary>
		private VariableCoding enumVariableCoding;
		private BooleanSetting			bUseSmartStart			= new BooleanSetting(false);
		/// <summary>
		/// The lower bound of 2 makes 0 and 1 prior degrees of freedom invalid in QueryErrors.
		/// </summary>
		private IntegerSetting			iPriorDegreesOfFreedom	= new IntegerSetting(5, 2, 100000);
		/// <summary>
		/// Prior variance is range-checked only while the prior covariance matrix is disabled.
		/// </summary>
		private DoubleSetting			dPriorVariance			= new DoubleSetting(2.0, 0.1, 100.0);
		private PriorCovarianceMatrix	oPriorCovarianceMatrix	= new PriorCovarianceMatrix();
		/// <summary>
		/// Seeds from 0 to 10000 inclusive are accepted.
		/// </summary>
		private IntegerSetting			iRandomSeed				= new IntegerSetting(0, 0, 10000);
		private string					strNotes				= string.Empty;

		// Helpers
		private readonly string[]		DATA_EXTS				= new string[] {".cho", ".chs"};

		private const string FILE_EXT = ".miridex";
		/// <summary>
		/// Both filter strings use the file dialog form of description|pattern pairs.
		/// </summary>
		private const string FILE_FILTER = "CBC/HB Project (*.miridex)|*.miridex||";
		private const string DATA_FILTER = "Choice Data (*.cho;*.chs)|*.cho;*.chs|All Files (*.*)|*.*||";

		// New private data structure members
		private string					strProjectFile			= string.Empty;
		/// <summary>
		/// Set on every real change by the mutators below and cleared only by a successful Load or
		/// Save. Callers get this project-wide flag back from each setter, not whether that call
		/// changed anything.
		/// </summary>
		private bool					bNeedsSave				= true;		// By default, a new object needs saving

		// Constructor
		protected BraleRia()
		{}

		//
		protected bool Load(string strProjectFile)
		{
			// The path is stored before parsing, so a parse failure still leaves the project
			// pointing at that file when the exception propagates.
			this.strProjectFile = strProjectFile;

			// The whole file is parsed once only to learn its root element name; the name of the
			// document's last child node is taken as that root.
			XmlDocument doc = new XmlDocument();
			// A null resolver stops the parser from fetching external resources such as DTDs; the
			// second reader below gets the same setting.
			doc.XmlResolver = null;
			doc.Load(this.strProjectFile);
			string strRootElement = doc.LastChild.Name;

			// Only a root named like the params class is deserialized. Any other root leaves the
			// field defaults and the dirty flag in place, and the method still returns true.
			if (strRootElement == typeof(BraleRiaParams_v4_0_0).Name)
			{
				// The serializer's default namespace "BraleRia" must match the one Save writes
				// with, or a saved file would not read back.
				XmlSerializer serializer = new XmlSerializer(typeof(BraleRiaParams_v4_0_0), "BraleRia");
				// A second pass opens the file again by path. The finally block closes the reader
				// even when deserialization throws, and that exception then leaves Load.
				XmlTextReader reader = new XmlTextReader(GetProjectFileName());
				reader.XmlResolver = null;

				BraleRiaParams_v4_0_0 par;
				try
				{
					par = serializer.Deserialize(reader) as BraleRiaParams_v4_0_0;
				}
				finally
				{
					reader.Close();
				}
				this.Params = par;
				// A freshly loaded project matches its file, so it starts clean.
				this.bNeedsSave = false;
			}
			return true;
		}

		/// <summary>
		/// Builds a project in two phases. First each path is sorted into either the choice data
		/// file or a typed legacy import, whose contents are parked in locals. Then the locals are
		/// applied in a fixed order: attributes, VAL values, codings and interactions, tasks, task
		/// filter, constraints, prior matrix, respondent filters, SET values. So later sources
		/// override earlier ones whatever order the paths came in. Any exception propagates; on
		/// success the project is marked dirty, because nothing has been written yet.
		/// </summary>
		protected bool Import(string[] astrFiles, bool bAddBakExtensions, IStatus IStatus)
		{
			// The catch only rethrows, so callers see the original exception. On that path
			// IStatus.End is not called.
			try
			{
				Attribute[]			aoAttributes		= null;
				ChoiceTaskList		oTaskList			= null;
				CONFile.CONFileInfo[] aoConstraints		= null;
				EFFFile.EFFFileInfo[] aoMainEffects		= null;
				AttributeInteraction[] aoInteractions	= null;
				bool				bEstimateNone		= true;
				PriorCovarianceMatrix oPriorMatrix		= null;
				RespondentFilterList oFilterList		= null;
				SETFile.SETFileInfo	oSettings			= null;
				int[]				aTasksToInclude		= null;
				VALFile.VALFileInfo[] aoValues			= null;

				// The status sink is optional; every use in this method is guarded against null.
				if (IStatus != null)
				{
					IStatus.Begin();
					IStatus.SetPosition(0, "Creating a new project, please wait...");
				}

				// If several valid data files are given, the last one wins for both the data path
				// and the derived project path.
				foreach (string strFile in astrFiles)
				{
					// Check to see if it's a valid data file
					if (ChoiceDataFile.IsValidChoiceFile(strFile))
					{
						this.strDataFile = strFile;
						// This is the only place Import sets a project path. A set of inputs
						// without a data file leaves the path empty until SaveAs supplies one.
						this.strProjectFile = CreateProjectFileName(strFile);
					}
					// Attempt to import the file
					else
					{
						// Create the correct import file object based on file type
						using (ImportFile file = ImportFile.CreateImportFile(strFile))
						{
							// This code throws exceptions if problems occur, return otherwise
							if (IStatus != null) IStatus.IncrementPosition(string.Format("Reading '{0}'...", strFile));

							// Dispatches on the runtime type the factory returned; a type matched
							// by no branch contributes nothing to the project.
							if (file is ATTFile)
							{
								ATTFile att = file as ATTFile;
								// An ATT file supplies both the attribute definitions and its own
								// task list.
								aoAttributes = att.Attributes;
								oTaskList = att.TaskList;
							}
							else if (file is CONFile)
							{
								CONFile con = file as CONFile;
								aoConstraints = con.Constraints;
							}
							else if (file is EFFFile)
							{
								EFFFile eff = file as EFFFile;
								aoMainEffects = eff.MainEffects;
								// An EFF file supplies main effects, whose attribute numbers are
								// 1-based, plus interactions and the estimate-none flag.
								aoInteractions = eff.Interactions;
								bEstimateNone = eff.EstimateNone;
							}
							else if (file is MTRXFile)
							{
								MTRXFile mtx = file as MTRXFile;
								oPriorMatrix = mtx.Matrix;
							}
							else if (file is QALFile)
							{
								QALFile qal = file as QALFile;
								oFilterList = qal.FilterList;
							}
							else if (file is SETFile)
							{
								SETFile oSet = file as SETFile;
								oSettings = oSet.SettingsInfo;
							}
							else if (file is SUBFile)
							{
								SUBFile sub = file as SUBFile;
								aTasksToInclude = sub.TasksToInclude;
							}
							else if (file is VALFile)
							{
								VALFile oVal = file as VALFile;
								aoValues = oVal.Values;
							}
						}// end using(file)
						// The original is moved aside only after the using block has disposed the
						// import object. File.Copy with overwrite true replaces any older backup,
						// then the original is deleted, so design.att becomes design.att.bak.
						if (bAddBakExtensions)
						{
							File.Copy(strFile, strFile + ".bak", true);
							File.Delete(strFile);
						}
					}
				}// end foreach

				//
				// We now have all the information to construct the project
				//

				// Attributes
				bool bUseATTLevelValues				= false;
				// These four flags decide how VAL data is merged further down. The ATT variants
				// mean the ATT file already carried values or labels, so mismatches are put to the
				// user. The VAL variants mean it did not, so VAL data is copied in without asking.
				// All four stay false when there is no VAL file.
				bool bUseVALLevelValues				= false;
				bool bUseATTLevelLabels				= false;
				bool bUseVALLevelLabels				= false;

				// ATT attributes take priority; the data file is consulted for attributes only
				// when no ATT file was given.
				if (aoAttributes != null)
				{
					this.oAttributeTable.AddAttributeArray(aoAttributes);
					bUseATTLevelValues				= aoValues != null && this.oAttributeTable.AttributeLevelValuesInitialized;
					bUseVALLevelValues				= aoValues != null && !this.oAttributeTable.AttributeLevelValuesInitialized;
					bUseATTLevelLabels				= aoValues != null && this.oAttributeTable.AttributeLabelsInitialized;
					bUseVALLevelLabels				= aoValues != null && !this.oAttributeTable.AttributeLabelsInitialized;

					// Initialize level values and names if they were not part of the ATT import
					if (this.oAttributeTable.AttributeLevelValuesInitialized == false && aoValues == null)
						for (int i = 0; i < this.oAttributeTable.AttributeCount; i++)
						{
							// With neither ATT values nor a VAL file, each level gets its 1-based
							// position as value, so three levels get 1, 2 and 3. Attributes that
							// already have values keep them.
							Attribute att = this.oAttributeTable[i];
							if (!att.LevelValuesInitialized)
								for (int j = 0; j < att.LevelCount; j++)
									att[j].Value = (j + 1);
						}
					// Blank or null labels become "Attribute n" with n counted from 1, so the
					// third attribute becomes "Attribute 3".
					if (this.oAttributeTable.AttributeLabelsInitialized == false && aoValues == null)
						for (int i = 0; i < this.oAttributeTable.AttributeCount; i++)
						{
							Attribute att = this.oAttributeTable[i];
							if (att.Label == null || att.Label.Length == 0)
								att.Label = string.Format("Attribute {0}", i + 1);
						}
				}
				// No ATT data, so find an attribute table from the data file
				else if (this.strDataFile != null && this.strDataFile.Length > 0)
				{
					// Without an ATT file the table is inferred from the data file: one attribute
					// per variable it reports, with the variable's cardinality as level count and
					// generic "Level n" labels valued n. These values and labels were generated
					// here, so a VAL file overrides them without asking.
					int				iVariables			= 0;
					int[]			aiVariableCardinality= null;
					AttributeCodingMethod[] aCoding		= null;
					ChoiceDataFile	file				= new ChoiceDataFile(this.strDataFile);

					// The data file is read, analyzed and closed here. It is read again below for
					// the task list when no ATT task list exists.
					file.Read(IStatus, false);
					file.BuildAttributeTable(out iVariables, out aiVariableCardinality, out aCoding);
					file.Close();

					// Add the correct number and type of attributes
					for (int i = 0; i < iVariables; i++)
					{
						Attribute att = new Attribute(string.Format("Attribute {0}", i + 1), aCoding[i], AttributeRankOrder.None);
						for (int j = 0; j < aiVariableCardinality[i]; j++)
							att.AddLevel(new AttributeLevel(
											string.Format("Level {0}", j + 1),
											(j + 1)));
						this.oAttributeTable.AddAttribute(att);
					}
					bUseATTLevelValues			= false;
					bUseVALLevelValues			= aoValues != null;
					bUseATTLevelLabels			= false;
					bUseVALLevelLabels			= aoValues != null;
				}

				// VAL values
				// Test for mismatches between VAL and ATT files
				if (aoValues != null)
				{
					// The VAL file must match the attribute count and, per attribute, the level
					// count exactly; either mismatch aborts the whole import with an exception.
					// With neither an ATT nor a data file the table is empty, so any non-empty VAL
					// file fails here.
					if (aoValues.Length != this.oAttributeTable.AttributeCount)
						throw new Exception("The number of attributes from the VAL file does not match the ATT");
					for (int i = 0; i < this.oAttributeTable.AttributeCount; i++)
					{
						Attribute att = this.oAttributeTable[i];
						VALFile.VALFileInfo info = aoValues[i];
						if (att.LevelCount != info.Values.Length)
							throw new Exception(string.Format("The number of levels for attribute {0} from the VAL file does not match the ATT", i + 1));

						// Level softmatch
						if (bUseATTLevelValues)
						{
							// Values are compared level by level with exact double equality, and
							// the user is asked only when some level differs. VAL values are
							// copied in only when the second button is chosen; any other answer
							// keeps the ATT values.
							bool bLevelsMatch		= true;
							for (int j = 0; j < att.LevelCount; j++)
								if (att[j].Value != info.Values[j])
									bLevelsMatch = false;
							// Query the user for a decision
							if (!bLevelsMatch)
							{
								string strQuery		= string.Format(
									"The level values for attribute {0} found in the ATT file do not match those found in the VAL file.  Would you like to use the values from the ATT file or the VAL file?",
									i + 1,
									att.Label,
									info.Label);

								ChoiceMessageBox.ChoiceMessageBoxResult eDecision = ChoiceMessageBox.Show(
									Form.ActiveForm,
									strQuery,
									"Level Value Mismatch",
									"ATT File",
									"VAL File");

								if (eDecision == ChoiceMessageBox.ChoiceMessageBoxResult.Second)
									for (int j = 0; j < att.LevelCount; j++)
										att[j].Value = info.Values[j];
							}
						}
						else if (bUseVALLevelValues)
						{
							for (int j = 0; j < att.LevelCount; j++)
								att[j].Value = info.Values[j];
						}
						// Label softmatch
						if (bUseATTLevelLabels)
						{
							// Labels are compared with case-sensitive string equality. As with
							// values, only the second button replaces the ATT label with the VAL
							// label.
							if (att.Label != info.Label)
							{
								string strQuery		= string.Format(
									"The label for attribute {0} found in the ATT file\n\n   '{1}'\n\ndoes not match the one found in the VAL file\n\n   '{2}'\n\nWould you like to use the label from the ATT file or the VAL file?",
									i + 1,
									att.Label,
									info.Label);
								ChoiceMessageBox.ChoiceMessageBoxResult eDecision = ChoiceMessageBox.Show(
									Form.ActiveForm,
									strQuery,
									"Label Mismatch",
									"ATT File",
									"VAL File");

								if (eDecision == ChoiceMessageBox.ChoiceMessageBoxResult.Second)
									att.Label = info.Label;
							}
						}
						else if (bUseVALLevelLabels)
						{
							att.Label = info.Label;
						}
					}// end foreach attribute in VAL file
				}// end if aoValues != null

				// Attribute coding methods & interactions
				for (int i = 0; i < this.oAttributeTable.AttributeCount; i++)
					this.oAttributeTable[i].CodingMethod = AttributeCodingMethod.PartWorth;
				// Every attribute is first reset to part worth, which overrides codings from the
				// ATT file or the data file. With an EFF file, each attribute starts excluded and
				// takes the coding of any main-effect entry whose 1-based number matches it; if
				// several match, the last one wins. For example, main effects for attributes 1 and
				// 3 out of 4 leave attributes 2 and 4 excluded.
				if (aoMainEffects != null)
				{
					// An exception during this pass is caught and dropped. The loop stops there,
					// so later attributes keep the part-worth coding set just above.
					try
					{
						for (int i = 0; i < this.oAttributeTable.AttributeCount; i++)
						{
							this.oAttributeTable[i].CodingMethod = AttributeCodingMethod.Excluded;
							for (int j = 0; j < aoMainEffects.Length; j++)
								if (i == (aoMainEffects[j].Attribute - 1))
									this.oAttributeTable[i].CodingMethod = aoMainEffects[j].Coding;
						}
					}
					catch (Exception)
					{}
				}
				// Interactions are added through the table; its return value is not used here.
				if (aoInteractions != null)
					foreach (AttributeInteraction interaction in aoInteractions)
						this.oAttributeTable.AddInteraction(interaction);

				// There should never be -both- an EFF file and ATT file, so they will
				// never conflict with one another

				// Choice Task List
				if (oTaskList != null && oTaskList.TaskCount > 0)
				{
					// An ATT task list with at least one task wins. An empty or missing one falls
					// through to building the list from the data file, which reads that file a
					// second time.
					this.oTaskList = oTaskList;
				}
				else if (this.strDataFile != null && this.strDataFile.Length > 0)
				{
					ChoiceDataFile file = new ChoiceDataFile(this.strDataFile);

					file.Read(IStatus, false);
					this.oTaskList = file.BuildChoiceTaskList();
					file.Close();
				}

				// Task filters
				if (aTasksToInclude != null)
				{
					// First switch all tasks to 'no include'
					int iTaskCount				= this.oTaskList.TaskCount;
					// SUB task numbers are 1-based. All tasks are switched off first, then each
					// listed number n turns on task n-1, and numbers outside 1..TaskCount are
					// skipped. For example, {1, 3, 9} over 4 tasks includes tasks 0 and 2 only,
					// and a duplicate number just sets the same flag twice.
					for (int i = 0; i < iTaskCount; i++)
						this.oTaskList[i].IncludeTask = false;

					// Now turn on tasks in list
					foreach (int iTask in aTasksToInclude)
					{
						int iIndex				= iTask - 1;
						if (iIndex >= 0 && iIndex < iTaskCount)
							this.oTaskList[iIndex].IncludeTask = true;
					}
				}

				// Constraints
				if (aoConstraints != null)
				{
					// Constraints are enabled only when the CON file held at least one entry.
					// Imported entries are appended to whatever the list already contains.
					this.oConstraintList.Enabled = aoConstraints.Length > 0;
					foreach (CONFile.CONFileInfo info in aoConstraints)
					{
						this.oConstraintList.Add(
							Constraint.Import(
							info.Field1,
							info.Field2,
							info.Field3));
					}
				}

				// Prior covariance matrix
				if (oPriorMatrix != null)
				{
					// The imported matrix replaces the current one and is switched on. QueryErrors
					// will then check its size against the parameter count and skip the prior
					// variance range check.
					this.oPriorCovarianceMatrix = oPriorMatrix;
					this.oPriorCovarianceMatrix.Enabled = true; 
				}

				// Respondent filters
				if (oFilterList != null)
				{
					// Filters are enabled only when the QAL list is not empty, and they are
					// appended to the existing list one by one.
					this.oRespondentFilterList.Enabled = oFilterList.FilterCount > 0;
					foreach (RespondentFilter filter in oFilterList.Filters)
						this.oRespondentFilterList.Add(filter);
				}

				// Imported SET file values
				// These values override other imported values, like burn in iterations
				if (oSettings != null)
				{
					// SET values are copied without any range check. A value outside a setting's
					// bounds stays in place and shows up as an error in QueryErrors.
					this.iNumBurnInIterations.Value = oSettings.NumBurnInIterations;
					this.iNumSavedDraws.Value = oSettings.NumSavedDraws;
					this.iSkipDraw.Value = oSettings.SkipDraw;
					this.iSkipLog.Value = oSettings.SkipLog;
					this.bSaveDraws.Value = oSettings.SaveDraws;
					this.dTaskWeight.Value = oSettings.TaskWeight;
					this.bUseSmartStart.Value = oSettings.UseSmartStart;
					this.iPriorDegreesOfFreedom.Value = oSettings.PriorDegreesOfFreedom;
					this.dPriorVariance.Value = oSettings.PriorVariance;
					// The SET file's effects flag chooses Effects when true and Dummy when false.
					this.enumVariableCoding = oSettings.EffectsCoding ? VariableCoding.Effects : VariableCoding.Dummy;
					this.iRandomSeed.Value = oSettings.RandomSeed;
				}

				// Applied after the SET block and on every import. Without an EFF file the local
				// is still true, so the estimate-none flag ends up on unless an EFF file turned it
				// off.
				this.bEstimateNoneIfPresent.Value = bEstimateNone;

				if (IStatus != null) IStatus.End();				

				// A new project has not been written anywhere yet, so it starts dirty.
				this.bNeedsSave = true;
			}
			catch (Exception)
			{
				throw;
			}

			// Import always succeeds or throws exceptions
			return true;
		}
		/// <summary>
		/// string.Copy hands out a separate string instance. The result is the empty string until
		/// Import, Load or SaveAs sets a path.
		/// </summary>
		public string GetProjectFileName()
		{
			return string.Copy(this.strProjectFile);
		}

		/// <summary>
		/// Path.GetDirectoryName strips the file name from the project path.
		/// </summary>
		public string GetProjectPath()
		{
			return Path.GetDirectoryName(this.strProjectFile);
		}

		public string GetNotes()
		{
			return this.strNotes;
		}

		/// <summary>
		/// string.Compare here is case sensitive and ranks null below the empty string, so
		/// switching between the two counts as a change. Like every setter in this class, it
		/// returns the project-wide dirty flag.
		/// </summary>
		public bool SetNotes(string strNotes)
		{
			if ( string.Compare(this.strNotes, strNotes) != 0)
			{
				this.strNotes = strNotes;
				this.bNeedsSave = true;
			}
			return this.bNeedsSave;
		}

		/// <summary>
		/// Writes only when dirty, so an unchanged project leaves its file untouched. Returns the
		/// dirty flag, which is false right after a write. The serializer type and namespace must
		/// stay identical to the ones Load uses.
		/// </summary>
		public bool Save()
		{
			if (this.bNeedsSave)
			{
				BraleRiaParams_v4_0_0 par = this.Params;
				XmlSerializer serializer = new XmlSerializer(typeof(BraleRiaParams_v4_0_0), "BraleRia");
				// XmlTextWriter creates or overwrites the file at the project path with UTF-8
				// encoding, and the indented formatting keeps the XML readable by hand.
				XmlTextWriter writer = new XmlTextWriter(GetProjectFileName(), Encoding.UTF8);
				writer.Formatting = Formatting.Indented;
				serializer.Serialize(writer, par);
				writer.Close();
				this.bNeedsSave = false;
			}
			return this.bNeedsSave;
		}
		
		/// <summary>
		/// Points the project at the new path, then forces the dirty flag so Save writes even if
		/// nothing changed since the last save.
		/// </summary>
		public bool SaveAs(string strNewProjectFile)
		{
			this.strProjectFile = strNewProjectFile;
			this.bNeedsSave = true;
			return Save();
		}

		public bool GetDirtyStatus()
		{
			return this.bNeedsSave;
		}

		/// <summary>
		/// Collects every problem instead of stopping at the first. Entries of type Error block a
		/// build, since Estimate throws on the first one, while Warnings are only informational.
		/// The checks run in a fixed order: data file, attributes, interactions, parameter count,
		/// tasks, setting ranges, constraints, filters, coding against smart start, priors, seed
		/// and unsaved state. The output array keeps that order.
		/// </summary>
		public void QueryErrors(out QueryErrorInfo[] aoErrors)
		{
			ArrayList oErrors = new ArrayList();

			// check the data file
			if (this.strDataFile == string.Empty)
			{
				oErrors.Add(
					new QueryErrorInfo(
						QueryErrorInfo.ErrorType.Error,
						"Error: No data file has been specified."));
			}
			else if (!File.Exists(this.strDataFile))
			{
				oErrors.Add(
					new QueryErrorInfo(
						QueryErrorInfo.ErrorType.Error,
						"Error: The data file does not exist."));
			}
			else
			{
				// The extension test lowercases both sides, so DATA.CHO passes as well as
				// data.cho; a path ending in any other extension gets an error listing the allowed
				// ones.
				bool found = false;
				foreach (string str in DATA_EXTS)
				{
					if (this.strDataFile.ToLower().EndsWith(str.ToLower()))
					{
						found = true;
						break;
					}
				}

				if (!found)
				{
					oErrors.Add(
						new QueryErrorInfo(
						QueryErrorInfo.ErrorType.Error,
						string.Format("Error: The data file requires one of the following extensions: {0}",
									  string.Join("; ", DATA_EXTS))));
				}
			}

			// Check the attributes
			if (this.oAttributeTable.AttributeCount > 1000)
			{
				oErrors.Add(
					new QueryErrorInfo(
					QueryErrorInfo.ErrorType.Error,
					"Error: There are more attributes than your license allows."));
			}
			else if (this.oAttributeTable.AttributeCount > 0)
			{
				// Excluded and user-specified attributes are not checked. Part worth needs 2 to
				// 1000 levels, and linear needs the same plus defined level values. Only the first
				// failing rule is reported for each attribute.
				foreach (Attribute att in this.oAttributeTable.Attributes)
				{
					switch (att.CodingMethod)
					{
						case AttributeCodingMethod.Excluded:			break;
						case AttributeCodingMethod.PartWorth:
							if (att.LevelCount < 2)
							{
								oErrors.Add(
									new QueryErrorInfo(
									QueryErrorInfo.ErrorType.Error,
									string.Format("Error: '{0}' [Part Worth] requires at least two levels to be defined.", att.Label)));
							}
							else if (att.LevelCount > 1000)
							{
								oErrors.Add(
									new QueryErrorInfo(
									QueryErrorInfo.ErrorType.Error,
									string.Format("Error: '{0}' [Part Worth] has more levels than your license allows.", att.Label)));
							}
							break;
						case AttributeCodingMethod.Linear:
							if (att.LevelCount < 2)
							{
								oErrors.Add(
									new QueryErrorInfo(
									QueryErrorInfo.ErrorType.Error,
									string.Format("Error: '{0}' [Linear] requires at least two levels to be defined.", att.Label)));
							}
							else if (att.LevelCount > 1000)
							{
								oErrors.Add(
									new QueryErrorInfo(
									QueryErrorInfo.ErrorType.Error,
									string.Format("Error: '{0}' [Linear] has more levels than your license allows.", att.Label)));
							}
							else if (!att.LevelValuesInitialized)
							{
								oErrors.Add(
									new QueryErrorInfo(
									QueryErrorInfo.ErrorType.Error,
									string.Format("Error: '{0}' [Linear] requires the level values to be defined.", att.Label)));
							}
							break;
						case AttributeCodingMethod.UserSpecified:		break;
					}
				}
			}
			else
			{
				oErrors.Add(
					new QueryErrorInfo(
						QueryErrorInfo.ErrorType.Error,
						"Error: There are no defined attributes."));
			}

			// Check interactions
			for (int i = 0; i < this.oAttributeTable.InteractionCount; i++)
			{
				// Interaction attribute numbers are checked here as 0-based indexes, unlike
				// constraints below, which store 1-based numbers. Problems are warnings because
				// the interaction is dropped rather than being fatal. When both attributes are
				// excluded, the message appears once.
				AttributeInteraction iac = this.oAttributeTable.Interactions[i];
				if (iac.Attribute1 < 0 ||
					iac.Attribute1 >= this.oAttributeTable.AttributeCount ||
					iac.Attribute2 < 0 ||
					iac.Attribute2 >= this.oAttributeTable.AttributeCount)
				{
					oErrors.Add(
						new QueryErrorInfo(
						QueryErrorInfo.ErrorType.Warning,
						string.Format("Warning: Ignoring interaction #{0} because one of the " +
									  " attributes does not exist.", i + 1)));
				}
				else if (this.oAttributeTable[iac.Attribute1].CodingMethod ==
						 AttributeCodingMethod.Excluded)
				{
					oErrors.Add(
						new QueryErrorInfo(
						QueryErrorInfo.ErrorType.Warning,
						string.Format("Warning: Ignoring interaction #{0} because one of the " +
									  "attributes is excluded.", i + 1)));
				}
				else if (this.oAttributeTable[iac.Attribute2].CodingMethod ==
						 AttributeCodingMethod.Excluded)
				{
					oErrors.Add(
						new QueryErrorInfo(
						QueryErrorInfo.ErrorType.Warning,
						string.Format("Warning: Ignoring interaction #{0} because one of the " +
									  "attributes is excluded.", i + 1)));
				}
			}

			// Counts the parameters plus one for "none", unless the data file reports no none
			// option. For example, 12 variables with a none option give 13, which is also the size
			// an enabled prior covariance matrix must have.
			int iNoneAddition = this.oAttributeTable.VariableCount +
				((ChoiceDataFile.GetQuickNoneOption(this.strDataFile) ==
				  ChoiceTaskNoneOption.None) ? 0 : 1);

			// Zero variables is always an error, whatever the none option is. The 1000 limit
			// applies to the total including none.
			if (this.oAttributeTable.VariableCount == 0)
				oErrors.Add(
					new QueryErrorInfo(
					QueryErrorInfo.ErrorType.Error,
					"Error: The number of parameters to estimate is zero."));
			else if (iNoneAddition > 1000)
				oErrors.Add(
					new QueryErrorInfo(
					QueryErrorInfo.ErrorType.Error,
					"Error: The number of parameters to estimate is more than your license allows."));

			// Check the task list
			if (this.oTaskList.TaskCount > 1000)
			{
				oErrors.Add(
					new QueryErrorInfo(
					QueryErrorInfo.ErrorType.Error,
					"Error: There are more tasks than your license allows."));
			}
			else if (this.oTaskList.TaskCount > 0)
			{
				// Having every task excluded is an error. A fixed task that is still included only
				// raises a warning naming that task.
				if (this.oTaskList.IncludedTaskCount == 0)
				{
					oErrors.Add(
						new QueryErrorInfo(
						QueryErrorInfo.ErrorType.Error,
						"Error: All tasks have been excluded from analysis."));
				}
				else
				{
					foreach (ChoiceTaskList.ChoiceTaskListItem task in this.oTaskList.Tasks)
					{
						if (task.IncludeTask && task.TaskType == ChoiceTaskType.Fixed)
						{
							oErrors.Add(
								new QueryErrorInfo(
								QueryErrorInfo.ErrorType.Warning,
								string.Format("Warning: A fixed choice task '{0}' is included in the estimation.",
											  task.TaskLabel)));
						}
					}
				}
			}
			else
			{
				oErrors.Add(
					new QueryErrorInfo(
						QueryErrorInfo.ErrorType.Error,
						"Error: There are no defined tasks."));
			}

			// Check setting data
			if (!this.iNumBurnInIterations.Valid)
			{
				// Each range message quotes the setting's own Value, Min and Max, so changing a
				// bound in the field initializers also updates the text. Save draws, estimate
				// none, smart start and variable coding have no range and are not checked here.
				oErrors.Add(
					new QueryErrorInfo(
					QueryErrorInfo.ErrorType.Error,
					string.Format("Error: The 'Number of iterations before using results' ({0}) must be " +
								  "between {1} and {2}.",
								  this.iNumBurnInIterations.Value,
								  this.iNumBurnInIterations.Min,
								  this.iNumBurnInIterations.Max)));
			}
			if (!this.iNumSavedDraws.Valid)
			{
				oErrors.Add(
					new QueryErrorInfo(
					QueryErrorInfo.ErrorType.Error,
					string.Format("Error: The 'Number of draws to be used for each respondent' ({0}) must " +
								  "be between {1} and {2}.",
								  this.iNumSavedDraws.Value,
								  this.iNumSavedDraws.Min,
								  this.iNumSavedDraws.Max)));
			}
			if (!this.iSkipDraw.Valid)
			{
				oErrors.Add(
					new QueryErrorInfo(
					QueryErrorInfo.ErrorType.Error,
					string.Format("Error: The 'Skip factor for using draws' ({0}) must be between {1} and {2}.",
								  this.iSkipDraw.Value,
								  this.iSkipDraw.Min,
								  this.iSkipDraw.Max)));
			}
			if (!this.iSkipLog.Valid)
			{
				oErrors.Add(
					new QueryErrorInfo(
					QueryErrorInfo.ErrorType.Error,
					string.Format("Error: The 'Skip factor for printing in log file' ({0}) must be between " +
								  "{1} and {2}.",
								  this.iSkipLog.Value,
								  this.iSkipLog.Min,
								  this.iSkipLog.Max)));
			}
			if (!this.dTaskWeight.Valid)
			{
				oErrors.Add(
					new QueryErrorInfo(
					QueryErrorInfo.ErrorType.Error,
					string.Format("Error: The 'Total task weight' ({0}) must be between {1} and {2}.",
								  this.dTaskWeight.Value,
								  this.dTaskWeight.Min,
								  this.dTaskWeight.Max)));
			}

			// Test the constraint list
			if (this.oConstraintList.Enabled)
			{
				// Constraints are examined only while the list is enabled; an enabled but empty
				// list just warns.
				if (this.oConstraintList.ConstraintCount == 0)
				{
					oErrors.Add(
						new QueryErrorInfo(
						QueryErrorInfo.ErrorType.Warning,
						"Warning: Constraints are enabled, but will be ignored because none are defined."));
				}
				for (int i = 0; i < this.oConstraintList.ConstraintCount; i++)
				{
					switch (this.oConstraintList[i].Type)
					{
						case ConstraintType.Level:
						{
							// Constraint attribute and level numbers are 1-based, hence the -1
							// before every bounds test; with 4 attributes, Attribute 0 or 5 fails
							// the first test. Missing targets and excluded attributes are warnings
							// because the constraint is dropped. A coding mismatch is an error: a
							// level constraint needs a part-worth attribute.
							LevelConstraint constraint = this.oConstraintList[i] as LevelConstraint;

							if (constraint.Attribute - 1 < 0 ||
								constraint.Attribute - 1 >= this.oAttributeTable.AttributeCount)
							{
								oErrors.Add(
									new QueryErrorInfo(
									QueryErrorInfo.ErrorType.Warning,
									string.Format("Warning: Ignoring constraint #{0} because the attribute " +
												  "does not exist.", i + 1)));
							}
							else if (constraint.Level1 - 1 < 0 ||
									 constraint.Level1 - 1 >= this.oAttributeTable[constraint.Attribute - 1].LevelCount ||
									 constraint.Level2 - 1 < 0 ||
									 constraint.Level2 - 1 >= this.oAttributeTable[constraint.Attribute - 1].LevelCount)
							{
								oErrors.Add(
									new QueryErrorInfo(
									QueryErrorInfo.ErrorType.Warning,
									string.Format("Warning: Ignoring constraint #{0} because one of the levels " +
												  "does not exist.", i + 1)));
							}
							else if (this.oAttributeTable[constraint.Attribute - 1].CodingMethod ==
									 AttributeCodingMethod.Excluded)
							{
								oErrors.Add(
									new QueryErrorInfo(
									QueryErrorInfo.ErrorType.Warning,
									string.Format("Warning: Ignoring constraint #{0} because the attribute is excluded.", i + 1)));
							}
							else if (this.oAttributeTable[constraint.Attribute - 1].CodingMethod !=
									 AttributeCodingMethod.PartWorth)
							{
								oErrors.Add(
									new QueryErrorInfo(
									QueryErrorInfo.ErrorType.Error,
									string.Format("Error: Constraint #{0} is not compatible with the attribute " +
												  "coding method (Linear/User-specified).", i + 1)));
							}
							break;
						}
						case ConstraintType.LinearZero:
						{
							// A linear-zero constraint is accepted on linear or user-specified
							// attributes; on a part-worth attribute it is an error.
							LinearZeroConstraint constraint = this.oConstraintList[i] as LinearZeroConstraint;

							if (constraint.Attribute - 1 < 0 ||
								constraint.Attribute - 1 >= this.oAttributeTable.AttributeCount)
							{
								oErrors.Add(
									new QueryErrorInfo(
									QueryErrorInfo.ErrorType.Warning,
									string.Format("Warning: Ignoring constraint #{0} because the attribute " +
												  "does not exist.", i + 1)));
							}
							else if (this.oAttributeTable[constraint.Attribute - 1].CodingMethod ==
									 AttributeCodingMethod.Excluded)
							{
								oErrors.Add(
									new QueryErrorInfo(
									QueryErrorInfo.ErrorType.Warning,
									string.Format("Warning: Ignoring constraint #{0} because the attribute is excluded.", i + 1)));
							}
							else if (this.oAttributeTable[constraint.Attribute - 1].CodingMethod ==
									 AttributeCodingMethod.PartWorth)
							{
								oErrors.Add(
									new QueryErrorInfo(
									QueryErrorInfo.ErrorType.Error,
									string.Format("Error: Constraint #{0} is not compatible with the attribute " +
												  "coding method (Part Worth).", i + 1)));
							}
							break;
						}
						case ConstraintType.TwoLinears:
						{
							// Both attributes must exist and be neither excluded nor part worth;
							// only the first problem found is reported.
							TwoLinearsConstraint constraint = this.oConstraintList[i] as TwoLinearsConstraint;

							if (constraint.Attribute1 - 1 < 0 ||
								constraint.Attribute1 - 1 >= this.oAttributeTable.AttributeCount ||
								constraint.Attribute2 - 1 < 0 ||
								constraint.Attribute2 - 1 >= this.oAttributeTable.AttributeCount)
							{
								oErrors.Add(
									new QueryErrorInfo(
									QueryErrorInfo.ErrorType.Warning,
									string.Format("Warning: Ignoring constraint #{0} because one of the attributes " +
												  "does not exist.", i + 1)));
							}
							else if (this.oAttributeTable[constraint.Attribute1 - 1].CodingMethod ==
									 AttributeCodingMethod.Excluded)
							{
								oErrors.Add(
									new QueryErrorInfo(
									QueryErrorInfo.ErrorType.Warning,
									string.Format("Warning: Ignoring constraint #{0} because one of the attributes " +
												  "is excluded.", i + 1)));
							}
							else if (this.oAttributeTable[constraint.Attribute2 - 1].CodingMethod ==
									 AttributeCodingMethod.Excluded)
							{
								oErrors.Add(
									new QueryErrorInfo(
									QueryErrorInfo.ErrorType.Warning,
									string.Format("Warning: Ignoring constraint #{0} because one of the attributes " +
												  "is excluded.", i + 1)));
							}
							else if (this.oAttributeTable[constraint.Attribute1 - 1].CodingMethod ==
									 AttributeCodingMethod.PartWorth)
							{
								oErrors.Add(
									new QueryErrorInfo(
									QueryErrorInfo.ErrorType.Error,
									string.Format("Error: Constraint #{0} is not compatible with the attribute " +
												  "coding method (Part Worth).", i + 1)));
							}
							else if (this.oAttributeTable[constraint.Attribute2 - 1].CodingMethod ==
									 AttributeCodingMethod.PartWorth)
							{
								oErrors.Add(
									new QueryErrorInfo(
									QueryErrorInfo.ErrorType.Error,
									string.Format("Error: Constraint #{0} is not compatible with the attribute " +
												  "coding method (Part Worth).", i + 1)));
							}
							break;
						}
					}
				}
			}

			// Filters that are enabled with none defined are ignored, so this is only a warning.
			if (this.oRespondentFilterList.Enabled && this.oRespondentFilterList.FilterCount == 0)
			{
				oErrors.Add(
					new QueryErrorInfo(
					QueryErrorInfo.ErrorType.Warning,
					"Warning: Respondent filters are enabled, but will be ignored because none are defined."));
			}

			// bUseSmartStart reads as a plain bool through its implicit conversion operator.
			if (this.enumVariableCoding == VariableCoding.Dummy && this.bUseSmartStart)
			{
				oErrors.Add(
					new QueryErrorInfo(
					QueryErrorInfo.ErrorType.Warning,
					"Warning: 'Smart' starting betas are not used while using dummy variable coding."));
			}

			if (!this.iPriorDegreesOfFreedom.Valid)
			{
				oErrors.Add(
					new QueryErrorInfo(
					QueryErrorInfo.ErrorType.Error,
					string.Format("Error: The 'Prior degrees of freedom' ({0}) must be between {1} and {2}.",
								  this.iPriorDegreesOfFreedom.Value,
								  this.iPriorDegreesOfFreedom.Min,
								  this.iPriorDegreesOfFreedom.Max)));
			}
			// The variance bound matters only without a covariance matrix, so an out-of-range
			// variance passes while the matrix is enabled.
			if (!this.oPriorCovarianceMatrix.Enabled &&
				!this.dPriorVariance.Valid)
			{
				oErrors.Add(
					new QueryErrorInfo(
					QueryErrorInfo.ErrorType.Error,
					string.Format("Error: The 'Prior variance' ({0}) must be between {1} and {2}.",
								  this.dPriorVariance.Value,
								  this.dPriorVariance.Min,
								  this.dPriorVariance.Max)));
			}
			// An enabled matrix must be exactly as large as the parameter count computed above,
			// none included; with 13 parameters a 12-variable matrix is an error.
			if (this.oPriorCovarianceMatrix.Enabled && iNoneAddition != this.oPriorCovarianceMatrix.NumVariables)
			{
				oErrors.Add(
					new QueryErrorInfo(
					QueryErrorInfo.ErrorType.Error,
					string.Format("Error: The number of variables in the prior covariance matrix ({0}) does " +
								  "not match the number of parameters to be estimated ({1}).",
								  this.oPriorCovarianceMatrix.NumVariables, iNoneAddition)));
			}

			if (!this.iRandomSeed.Valid)
			{
				oErrors.Add(
					new QueryErrorInfo(
					QueryErrorInfo.ErrorType.Error,
					string.Format("Error: The 'Random seed' ({0}) must be between {1} and {2}.",
								  this.iRandomSeed.Value,
								  this.iRandomSeed.Min,
								  this.iRandomSeed.Max)));
			}

			// Estimate reloads the project from disk, so edits that have not been saved would not
			// take part in a build; this is only a warning.
			if (this.bNeedsSave)
				oErrors.Add(
					new QueryErrorInfo(
					QueryErrorInfo.ErrorType.Warning,
					"Warning: The project has not been saved."));

			// The untyped ArrayList is copied into a typed array in the same order.
			aoErrors = new QueryErrorInfo[oErrors.Count];
			oErrors.CopyTo(aoErrors);
		}

		//
		// IChoiceData
		//

		public string GetDataFile()
		{
			return this.strDataFile;
		}

		/// <summary>
		/// The comparison ignores case, so changing only the letter case of a path does not mark
		/// the project dirty.
		/// </summary>
		public bool SetDataFile( string strDataFile )
		{
			if (String.Compare(this.strDataFile, strDataFile, true) != 0)
			{
				this.strDataFile = strDataFile;
				this.bNeedsSave = true;
			}

			return bNeedsSave;
		}

		/// <summary>
		/// Estimate uses this to decide whether the task weight applies or 1 is sent instead.
		/// </summary>
		public bool IsConstantSumData()
		{
			return ChoiceDataFile.IsConstantSumData(this.strDataFile);
		}

		/// <summary>
		/// Returns the Analyze text when Read succeeds and an empty string when Read returns false.
		/// If opening or reading throws, it returns an explanatory message with the exception text
		/// instead.
		/// </summary>
		public string GetChoiceDataSummary(IStatus IStatus)
		{
			string	strDataSummary = string.Empty;

			try
			{
				ChoiceDataFile DF = new ChoiceDataFile(this.strDataFile);

				if (DF.Read(IStatus))
					strDataSummary = DF.Analyze();

				DF.Close();
			}
			catch (Exception e)
			{
				return string.Format(
					"The data file could not be read, or the file is not a valid data file.\n{0}",
					e.Message);
			}

			return strDataSummary;
		}		

		//
		// IAttributeInfo
		//

		public int GetAttributeCount()
		{
			return this.oAttributeTable.AttributeCount;
		}

		/// <summary>
		/// Attribute indexes in this interface are 0-based, and anything outside
		/// 0..AttributeCount-1 throws ArgumentException.
		/// </summary>
		public string GetAttributeLabel(int iAtt)
		{
			if (iAtt < 0 || iAtt >= this.oAttributeTable.AttributeCount)
				throw new ArgumentException();
			return this.oAttributeTable[iAtt].Label;
		}

		/// <summary>
		/// The label is trimmed before both the comparison and the store, so adding only
		/// surrounding spaces is no change. A null label throws NullReferenceException from Trim
		/// before anything is modified.
		/// </summary>
		public bool SetAttributeLabel(int iAtt, string strLabel)
		{
			if (iAtt < 0 || iAtt >= this.oAttributeTable.AttributeCount)
				throw new ArgumentException();
			if ( strLabel.Trim() != this.oAttributeTable[iAtt].Label)
			{
				this.oAttributeTable[iAtt].Label = strLabel.Trim();
				this.bNeedsSave = true;
			}
			return bNeedsSave;
		}

		public AttributeCodingMethod GetAttributeCodingMethod(int iAtt)
		{
			if (iAtt < 0 || iAtt >= this.oAttributeTable.AttributeCount)
				throw new ArgumentException();
			return this.oAttributeTable[iAtt].CodingMethod;
		}

		public bool SetAttributeCodingMethod(int iAtt, AttributeCodingMethod coding)
		{
			if (iAtt < 0 || iAtt >= this.oAttributeTable.AttributeCount)
				throw new ArgumentException();
			if ( coding != this.oAttributeTable[iAtt].CodingMethod)
			{
				this.oAttributeTable[iAtt].CodingMethod = coding;
				this.bNeedsSave = true;
			}
			return bNeedsSave;
		}

		/// <summary>
		/// Maps a coding to its display text. An enum value outside the four listed throws, and
		/// that also surfaces through the index overload below.
		/// </summary>
		public string GetAttributeCodingMethodString(AttributeCodingMethod coding)
		{
			switch (coding)
			{
				case AttributeCodingMethod.PartWorth:		return "Part Worth";
				case AttributeCodingMethod.Linear:			return "Linear";
				case AttributeCodingMethod.UserSpecified:	return "User-specified";
				case AttributeCodingMethod.Excluded:		return "Excluded";
				default: throw new Exception("Invalid Coding Method");
			}
		}

		public string GetAttributeCodingMethodString(int iAtt)
		{
			return this.GetAttributeCodingMethodString(
				this.GetAttributeCodingMethod(iAtt));
		}

		public AttributeRankOrder GetAttributeRankOrder(int iAtt)
		{
			if (iAtt < 0 || iAtt >= this.oAttributeTable.AttributeCount)
				throw new ArgumentException();
			return this.oAttributeTable[iAtt].RankOrder;
		}

		/// <summary>
		/// Same mapping for rank order; an unlisted value throws.
		/// </summary>
		public string GetAttributeRankOrderString(AttributeRankOrder order)
		{
			switch (order)
			{
				case AttributeRankOrder.None:				return "None";
				case AttributeRankOrder.BestToWorst:		return "Best to Worst";
				case AttributeRankOrder.WorstToBest:		return "Worst to Best";
				default: throw new Exception("Invalid Rank Order");
			}
		}

		public string GetAttributeRankOrderString(int iAtt)
		{
			return this.GetAttributeRankOrderString(
				this.GetAttributeRankOrder(iAtt));
		}

		/// <summary>
		/// Replaces the whole attribute table, dropping existing labels, values and interactions. A
		/// read failure is swallowed, keeps the current table and returns the current dirty flag
		/// unchanged.
		/// </summary>
		public bool BuildAttributeTableFromDataFile()
		{
			try
			{
				// Nothing happens unless the path is a valid choice file. The new table is
				// assembled separately and swapped in only once complete, so a failure midway
				// leaves the old table untouched.
				if (ChoiceDataFile.IsValidChoiceFile(this.strDataFile))
				{
					int iVariables = 0;
					int[] iVariableCardinality = null;
					AttributeCodingMethod[] aCoding = null;
					ChoiceDataFile file = new ChoiceDataFile(this.strDataFile);

					// This code should work since we checked if it was a valid file
					file.Read();

					// Create the attribute table, and do a simple job on the naming
					AttributeTable oTable = new AttributeTable();
					file.BuildAttributeTable(out iVariables,
						out iVariableCardinality,
						out aCoding);
					for (int i = 0; i < iVariables; i++)
					{
						Attribute att = new Attribute(
							string.Format("Attribute {0}", i + 1),
							aCoding[i],
							AttributeRankOrder.None);
						for (int j = 0; j < iVariableCardinality[i]; j++)
							att.AddLevel(new AttributeLevel(
								string.Format("Level {0}", j + 1),
								(j + 1)));
						oTable.AddAttribute(att);
					}
					// The swap and the dirty flag are set before Close; if Close throws, the catch
					// swallows it and the new table stays.
					this.oAttributeTable = oTable;
					this.bNeedsSave = true;
					file.Close();
				}
			}
			catch (Exception)
			{
			}

			return this.bNeedsSave;
		}

		/// <summary>
		/// The new attribute is appended with no levels and always marks the project dirty.
		/// </summary>
		public bool AddAttribute(
			string strLabel,
			AttributeCodingMethod coding,
			AttributeRankOrder order)
		{
			this.oAttributeTable.AddAttribute(
				new Attribute(strLabel, coding, order));
			this.bNeedsSave = true;

			return bNeedsSave;
		}

		/// <summary>
		/// Constraints live in a separate list and are not renumbered by this call, so a later
		/// constraint can end up pointing at a different attribute; QueryErrors reports the ones
		/// that fall out of range.
		/// </summary>
		public bool RemoveAttribute(int iAtt)
		{
			if (iAtt < 0 || iAtt >= this.oAttributeTable.AttributeCount)
				throw new ArgumentException();
			this.oAttributeTable.RemoveAttribute(iAtt);
			this.bNeedsSave = true;

			return bNeedsSave;
		}

		//
		// IAttributeLevelInfo
		//

		public int GetAttributeLevelCount(int iAtt)
		{
			// No range check of its own; a bad index is left to the table's indexer.
			return this.oAttributeTable[iAtt].LevelCount;
		}

		public string GetAttributeLevelLabel(int iAtt, int iLev)
		{
			return this.oAttributeTable[iAtt][iLev].Label;
		}

		public bool SetAttributeLevelLabel(int iAtt, int iLev, string strLabel)
		{
			if (iAtt < 0 || iAtt >= this.oAttributeTable.AttributeCount)
				throw new ArgumentException();
			if (iLev < 0 || iLev >= this.oAttributeTable[iAtt].LevelCount)
				throw new ArgumentException();

			// Trimmed compare and store, as for attribute labels.
			if (strLabel.Trim() != this.oAttributeTable[iAtt][iLev].Label)
			{
				this.oAttributeTable[iAtt][iLev].Label = strLabel.Trim();
				this.bNeedsSave = true;
			}
			return bNeedsSave;
		}

		public double GetAttributeLevelValue(int iAtt, int iLev)
		{
			return this.oAttributeTable[iAtt][iLev].Value;
		}

		public bool SetAttributeLevelValue(int iAtt, int iLev, double dValue)
		{
			if (iAtt < 0 || iAtt >= this.oAttributeTable.AttributeCount)
				throw new ArgumentException();
			if (iLev < 0 || iLev >= this.oAttributeTable[iAtt].LevelCount)
				throw new ArgumentException();
			// Exact double comparison; a NaN value never equals the stored value, so setting NaN
			// marks the project dirty every time.
			if ( dValue != this.oAttributeTable[iAtt][iLev].Value)
			{
				this.oAttributeTable[iAtt][iLev].Value = dValue;
				this.bNeedsSave = true;
			}
			return bNeedsSave;
		}

		/// <summary>
		/// Appends the level at the end of the attribute's list and always marks the project dirty.
		/// </summary>
		public bool AddAttributeLevel(int iAtt, string strLabel, double dValue)
		{
			if (iAtt < 0 || iAtt >= this.oAttributeTable.AttributeCount)
				throw new ArgumentException();

			this.oAttributeTable[iAtt].AddLevel(
				new AttributeLevel(strLabel, dValue));
			this.bNeedsSave = true;

			return bNeedsSave;
		}

		/// <summary>
		/// Level constraints refer to levels by number and are not renumbered here, so removing a
		/// level can shift what they point at.
		/// </summary>
		public bool RemoveAttributeLevel(int iAtt, int iLev)
		{
			if (iAtt < 0 || iAtt >= this.oAttributeTable.AttributeCount)
				throw new ArgumentException();
			if (iLev < 0 || iLev >= this.oAttributeTable[iAtt].LevelCount)
				throw new ArgumentException();

			this.oAttributeTable[iAtt].RemoveLevel(iLev);
			this.bNeedsSave = true;

			return bNeedsSave;
		}

		//
		// IAttributeInteractionInfo
		//

		public int GetInteractionCount()
		{
			return this.oAttributeTable.InteractionCount;
		}

		public void GetInteraction(int iIdx, out int iAtt1, out int iAtt2)
		{
			if (iIdx < 0 || iIdx >= this.oAttributeTable.InteractionCount)
				throw new ArgumentException();

			// Interaction numbers are returned exactly as stored; QueryErrors treats them as
			// 0-based attribute indexes.
			iAtt1				= this.oAttributeTable.Interactions[iIdx].Attribute1;
			iAtt2				= this.oAttributeTable.Interactions[iIdx].Attribute2;
		}

		public bool SetInteraction(int iIdx, int iAtt1, int iAtt2)
		{
			if (iIdx < 0 || iIdx >= this.oAttributeTable.InteractionCount)
				throw new ArgumentException();

			// The attribute numbers are not range-checked here; an invalid pair only shows up as a
			// warning in QueryErrors.
			if (iAtt1	!= this.oAttributeTable.Interactions[iIdx].Attribute1 ||
				iAtt2	!= this.oAttributeTable.Interactions[iIdx].Attribute2)
			{
				this.oAttributeTable.Interactions[iIdx].Attribute1 = iAtt1;
				this.oAttributeTable.Interactions[iIdx].Attribute2 = iAtt2;
				this.bNeedsSave =true;
			}

			return bNeedsSave;
		}

		public bool AddInteraction(int iAtt1, int iAtt2)
		{
			// The table's return value decides whether the project becomes dirty: a false return
			// leaves the flag as it was, while a true return sets it.
			this.bNeedsSave	|= this.oAttributeTable.AddInteraction(
				new AttributeInteraction(iAtt1, iAtt2));

			return bNeedsSave;
		}

		public bool RemoveInteraction(int iIdx)
		{
			if (iIdx < 0 || iIdx >= this.oAttributeTable.InteractionCount)
				throw new ArgumentException();

			this.oAttributeTable.RemoveInteraction(iIdx);
			this.bNeedsSave	= true;

			return bNeedsSave;
		}

		//
		// IChoiceTaskInfo
		//

		public int GetTaskCount()
		{
			return this.oTaskList.TaskCount;
		}

		public string GetTaskLabel(int iTask)
		{
			if (iTask < 0 || iTask >= this.oTaskList.TaskCount)
				throw new ArgumentException();

			return this.oTaskList[iTask].TaskLabel;
		}

		public bool SetTaskLabel(
			int iTask,
			string strLabel)
		{
			if (iTask < 0 || iTask >= this.oTaskList.TaskCount)
				throw new ArgumentException();

			// Trimmed compare and store; a null label throws from Trim.
			if (this.oTaskList[iTask].TaskLabel != strLabel.Trim())
			{
				this.oTaskList[iTask].TaskLabel = strLabel.Trim();
				this.bNeedsSave = true;
			}

			return this.bNeedsSave;
		}

		public ChoiceTaskType GetTaskType(int iTask)
		{
			if (iTask < 0 || iTask >= this.oTaskList.TaskCount)
				throw new ArgumentException();

			return this.oTaskList[iTask].TaskType;
		}

		public bool SetTaskType(int iTask, ChoiceTaskType type)
		{
			if (iTask < 0 || iTask >= this.oTaskList.TaskCount)
				throw new ArgumentException();

			if (this.oTaskList[iTask].TaskType != type)
			{
				this.oTaskList[iTask].TaskType = type;
				this.bNeedsSave = true;
			}

			return this.bNeedsSave;
		}

		public bool GetIncludeTask(int iTask)
		{
			if (iTask < 0 || iTask >= this.oTaskList.TaskCount)
				throw new ArgumentException();

			return this.oTaskList[iTask].IncludeTask;
		}

		public bool SetIncludeTask(int iTask, bool bInclude)
		{
			if (iTask < 0 || iTask >= this.oTaskList.TaskCount)
				throw new ArgumentException();

			if (this.oTaskList[iTask].IncludeTask != bInclude)
			{
				this.oTaskList[iTask].IncludeTask = bInclude;
				this.bNeedsSave = true;
			}

			return this.bNeedsSave;
		}

		/// <summary>
		/// Replaces the whole task list, labels and include flags included, with what the data file
		/// yields. An invalid path or any exception leaves the list unchanged, and the dirty flag
		/// is returned either way.
		/// </summary>
		public bool BuildTaskListFromDataFile()
		{
			try
			{
				if (ChoiceDataFile.IsValidChoiceFile(this.strDataFile))
				{
					ChoiceDataFile file = new ChoiceDataFile(this.strDataFile);
					file.Read();
					this.oTaskList = file.BuildChoiceTaskList();
					this.bNeedsSave = true;
					file.Close();
				}
			}
			catch (Exception)
			{
			}

			return this.bNeedsSave;
		}

		public bool AddTask(string strLabel, ChoiceTaskType type, bool bInclude)
		{
			// The task is appended after the existing ones. Estimate matches tasks to data by
			// position, so appending affects only respondents with that many tasks.
			this.oTaskList.Add(new ChoiceTaskList.ChoiceTaskListItem(strLabel, type, bInclude));
			this.bNeedsSave = true;

			return this.bNeedsSave;
		}

		public bool RemoveTask( int iTask )
		{
			if (iTask < 0 || iTask >= this.oTaskList.TaskCount)
				throw new ArgumentException();

			this.oTaskList.Remove(iTask);
			this.bNeedsSave = true;

			return this.bNeedsSave;
		}

		//
		// IEstimationSettings
		//

		public void GetBurnInIterations( out int iValue,
			out int iDefault,
			out int iMin,
			out int iMax )
		{
			// Value arrives through the implicit int conversion; Default, Min and Max come from
			// the field initializer. The other getters below follow the same pattern.
			iValue				= this.iNumBurnInIterations;
			iDefault			= this.iNumBurnInIterations.Default;
			iMin				= this.iNumBurnInIterations.Min;
			iMax				= this.iNumBurnInIterations.Max;
		}
		/// <summary>
		/// Stores any int, even outside Min..Max; the range is enforced only by QueryErrors. The
		/// setters below behave the same.
		/// </summary>
		public bool SetBurnInIterations( int iValue )
		{
			if (iValue != this.iNumBurnInIterations)
			{
				this.iNumBurnInIterations.Value = iValue;
				this.bNeedsSave = true;
			}

			return this.bNeedsSave;
		}
		public void GetSavedDraws( out int iValue,
			out int iDefault,
			out int iMin,
			out int iMax )
		{
			iValue				= this.iNumSavedDraws;
			iDefault			= this.iNumSavedDraws.Default;
			iMin				= this.iNumSavedDraws.Min;
			iMax				= this.iNumSavedDraws.Max;
		}
		public bool SetSavedDraws( int iValue )
		{
			if (iValue != this.iNumSavedDraws)
			{
				this.iNumSavedDraws.Value = iValue;
				this.bNeedsSave = true;
			}

			return this.bNeedsSave;
		}
		public void GetSkipDraws( out int iValue,
			out int iDefault,
			out int iMin,
			out int iMax )
		{
			iValue				= this.iSkipDraw;
			iDefault			= this.iSkipDraw.Default;
			iMin				= this.iSkipDraw.Min;
			iMax				= this.iSkipDraw.Max;
		}
		public bool SetSkipDraws( int iValue )
		{
			if (iValue != this.iSkipDraw)
			{
				this.iSkipDraw.Value = iValue;
				this.bNeedsSave = true;
			}

			return this.bNeedsSave;
		}
		public void GetSkipLog( out int iValue,
			out int iDefault,
			out int iMin,
			out int iMax )
		{
			iValue				= this.iSkipLog;
			iDefault			= this.iSkipLog.Default;
			iMin				= this.iSkipLog.Min;
			iMax				= this.iSkipLog.Max;
		}
		public bool SetSkipLog( int iValue )
		{
			if (iValue != this.iSkipLog)
			{
				this.iSkipLog.Value = iValue;
				this.bNeedsSave = true;
			}

			return this.bNeedsSave;
		}
		public void GetSaveRandomDraws( out bool bValue,
			out bool bDefault )
		{
			bValue				= this.bSaveDraws;
			bDefault			= this.bSaveDraws.Default;
		}
		/// <summary>
		/// Estimate uses the saved skip-draw factor only when this is on; otherwise the engine gets
		/// a skip of 1.
		/// </summary>
		public bool SetSaveRandomDraws( bool bValue )
		{
			if (this.bSaveDraws != bValue)
			{
				this.bSaveDraws.Value = bValue;
				this.bNeedsSave = true;
			}

			return this.bNeedsSave;
		}
		public void GetTaskWeight( out double dValue,
			out double dDefault,
			out double dMin,
			out double dMax )
		{
			dValue				= this.dTaskWeight;
			dDefault			= this.dTaskWeight.Default;
			dMin				= this.dTaskWeight.Min;
			dMax				= this.dTaskWeight.Max;
		}
		/// <summary>
		/// The weight has an effect only for constant-sum data.
		/// </summary>
		public bool SetTaskWeight( double dValue )
		{
			if (this.dTaskWeight != dValue)
			{
				this.dTaskWeight.Value = dValue;
				this.bNeedsSave = true;
			}

			return this.bNeedsSave;
		}
		public void GetEstimateNone( out bool bValue,
			out bool bDefault )
		{
			bValue				= this.bEstimateNoneIfPresent;
			bDefault			= this.bEstimateNoneIfPresent.Default;
		}
		public bool SetEstimateNone( bool bValue )
		{
			if (this.bEstimateNoneIfPresent != bValue)
			{
				this.bEstimateNoneIfPresent.Value = bValue;
				this.bNeedsSave = true;
			}

			return this.bNeedsSave;
		}
		public void GetUseConstraints( out bool bValue,
			out bool bDefault )
		{
			bValue				= this.oConstraintList.Enabled;
			// The default is reported as a constant false rather than kept in a setting struct;
			// the same holds for filters and the prior matrix below.
			bDefault			= false;
		}
		public bool SetUseConstraints( bool bValue )
		{
			if (this.oConstraintList.Enabled != bValue)
			{
				this.oConstraintList.Enabled = bValue;
				this.bNeedsSave = true;
			}

			return this.bNeedsSave;
		}
		public void GetUseRespondentFilter( out bool bValue,
			out bool bDefault )
		{
			bValue				= this.oRespondentFilterList.Enabled;
			bDefault			= false;
		}
		public bool SetUseRespondentFilter( bool bValue )
		{
			if (this.oRespondentFilterList.Enabled != bValue)
			{
				this.oRespondentFilterList.Enabled = bValue;
				this.bNeedsSave = true;
			}

			return this.bNeedsSave;
		}
		public void GetVariableCoding( out VariableCoding varcoding,
			out VariableCoding varcodingDefault )
		{
			varcoding			= this.enumVariableCoding;
			// Effects is reported as the default even though the field itself has no initializer.
			varcodingDefault	= VariableCoding.Effects;
		}
		public bool SetVariableCoding( VariableCoding varcoding )
		{
			if (varcoding != this.enumVariableCoding)
			{
				this.enumVariableCoding = varcoding;
				this.bNeedsSave = true;
			}

			return this.bNeedsSave;
		}
		public void GetUseSmartStarts( out bool bValue,
			out bool bDefault )
		{
			bValue				= this.bUseSmartStart;
			bDefault			= this.bUseSmartStart.Default;
		}
		/// <summary>
		/// QueryErrors warns when smart start is on together with dummy coding.
		/// </summary>
		public bool SetUseSmartStarts( bool bValue )
		{
			if (this.bUseSmartStart != bValue)
			{
				this.bUseSmartStart.Value = bValue;
				this.bNeedsSave = true;
			}

			return this.bNeedsSave;
		}
		public void GetPriorDegreesOfFreedom( out int iValue,
			out int iDefault,
			out int iMin,
			out int iMax )
		{
			iValue				= this.iPriorDegreesOfFreedom;
			iDefault			= this.iPriorDegreesOfFreedom.Default;
			iMin				= this.iPriorDegreesOfFreedom.Min;
			iMax				= this.iPriorDegreesOfFreedom.Max;
		}
		public bool SetPriorDegreesOfFreedom( int iValue )
		{
			if (this.iPriorDegreesOfFreedom != iValue)
			{
				this.iPriorDegreesOfFreedom.Value = iValue;
				this.bNeedsSave = true;
			}

			return this.bNeedsSave;
		}
		public void GetPriorVariance( out double dValue,
			out double dDefault,
			out double dMin,
			out double dMax )
		{
			dValue				= this.dPriorVariance;
			dDefault			= this.dPriorVariance.Default;
			dMin				= this.dPriorVariance.Min;
			dMax				= this.dPriorVariance.Max;
		}
		public bool SetPriorVariance( double dValue )
		{
			if (this.dPriorVariance != dValue)
			{
				this.dPriorVariance.Value = dValue;
				this.bNeedsSave = true;
			}

			return this.bNeedsSave;
		}
		public void GetUsePriorCovarianceMatrix( out bool bValue,
			out bool bDefault )
		{
			bValue				= this.oPriorCovarianceMatrix.Enabled;
			bDefault			= false;
		}
		/// <summary>
		/// Switching the matrix on moves validation from the prior variance range to the matrix
		/// size check.
		/// </summary>
		public bool SetUsePriorCovarianceMatrix( bool bValue )
		{
			if (this.oPriorCovarianceMatrix.Enabled != bValue)
			{
				this.oPriorCovarianceMatrix.Enabled = bValue;
				this.bNeedsSave = true;
			}

			return this.bNeedsSave;
		}
		public void GetRandomSeed( out int iValue,
			out int iDefault,
			out int iMin,
			out int iMax )
		{
			iValue				= this.iRandomSeed;
			iDefault			= this.iRandomSeed.Default;
			iMin				= this.iRandomSeed.Min;
			iMax				= this.iRandomSeed.Max;
		}
		public bool SetRandomSeed( int iValue )
		{
			if (this.iRandomSeed != iValue)
			{
				this.iRandomSeed.Value = iValue;
				this.bNeedsSave = true;
			}

			return this.bNeedsSave;
		}

		//
		// IConstraints
		//

		public int GetConstraintCount()
		{
			return this.oConstraintList.ConstraintCount;
		}

		public ConstraintType GetConstraintType(int iIdx)
		{
			if (iIdx < 0 || iIdx >= this.oConstraintList.ConstraintCount)
				throw new ArgumentException();

			return this.oConstraintList[iIdx].Type;
		}

		/// <summary>
		/// Converts the stored 1-based numbers to 0-based: a stored attribute 3 with levels 1 and 2
		/// comes back as 2, 0, 1. Throws if the index is out of range or the constraint at that
		/// index is of another type.
		/// </summary>
		public void GetLevelConstraint(int iIdx,
			out int iAtt,
			out int iLev1,
			out int iLev2)
		{
			if (iIdx < 0 || iIdx >= this.oConstraintList.ConstraintCount)
				throw new ArgumentException();

			if (!(this.oConstraintList[iIdx] is LevelConstraint))
				throw new ArgumentException();

			LevelConstraint constraint = this.oConstraintList[iIdx] as LevelConstraint;
			iAtt			= constraint.Attribute - 1;
			iLev1			= constraint.Level1 - 1;
			iLev2			= constraint.Level2 - 1;
		}

		/// <summary>
		/// Takes 0-based numbers and stores them 1-based, so (idx, 2, 0, 1) stores attribute 3 with
		/// levels 1 and 2. A constraint of the same type is updated in place only if a field
		/// differs.
		/// </summary>
		public bool SetLevelConstraint(int iIdx,
			int iAtt,
			int iLev1,
			int iLev2)
		{
			if (iIdx < 0 || iIdx >= this.oConstraintList.ConstraintCount)
				throw new ArgumentException();

			if (this.oConstraintList[iIdx] is LevelConstraint)
			{
				LevelConstraint constraint	= this.oConstraintList[iIdx] as LevelConstraint;
				if (iAtt + 1 != constraint.Attribute ||
					iLev1 + 1 != constraint.Level1 ||
					iLev2 + 1 != constraint.Level2)
				{
					constraint.Attribute	= iAtt + 1;
					constraint.Level1		= iLev1 + 1;
					constraint.Level2		= iLev2 + 1;
					this.bNeedsSave			= true;
				}
			}
			else
			{
				// A constraint of another type is replaced by a new level constraint at the same
				// index, which always marks the project dirty.
				this.oConstraintList[iIdx]	= new LevelConstraint(iAtt + 1, iLev1 + 1, iLev2 + 1);
				this.bNeedsSave				= true;
			}

			return bNeedsSave;
		}

		/// <summary>
		/// No range checks; an invalid attribute or level is only reported later by QueryErrors.
		/// </summary>
		public bool AddLevelConstraint(int iAtt, int iLev1, int iLev2)
		{
			this.oConstraintList.Add(
				new LevelConstraint(iAtt + 1, iLev1 + 1, iLev2 + 1));
			this.bNeedsSave	= true;

			return bNeedsSave;
		}

		public void GetLinearZeroConstraint(int iIdx,
			out	int iAtt,
			out ConstraintComparator comparator)
		{
			if (iIdx < 0 || iIdx >= this.oConstraintList.ConstraintCount)
				throw new ArgumentException();

			if (!(this.oConstraintList[iIdx] is LinearZeroConstraint))
				throw new ArgumentException();

			// As with level constraints, the stored 1-based attribute comes back 0-based; the
			// comparator is returned unchanged.
			LinearZeroConstraint constraint = this.oConstraintList[iIdx] as LinearZeroConstraint;
			iAtt			= constraint.Attribute - 1;
			comparator		= constraint.Comparator;
		}

		public bool SetLinearZeroConstraint(int iIdx,
			int iAtt,
			ConstraintComparator comparator)
		{
			if (iIdx < 0 || iIdx >= this.oConstraintList.ConstraintCount)
				throw new ArgumentException();

			if (this.oConstraintList[iIdx] is LinearZeroConstraint)
			{
				LinearZeroConstraint constraint	= this.oConstraintList[iIdx] as LinearZeroConstraint;
				if (iAtt + 1 != constraint.Attribute ||
					comparator != constraint.Comparator)
				{
					constraint.Attribute		= iAtt + 1;
					constraint.Comparator		= comparator;
					this.bNeedsSave				= true;
				}
			}
			else
			{
				// A different constraint type at this index is replaced outright by a linear-zero
				// constraint.
				this.oConstraintList[iIdx]		= new LinearZeroConstraint(iAtt + 1, comparator);
				this.bNeedsSave					= true;
			}

			return bNeedsSave;
		}

		public bool AddLinearZeroConstraint(
			int iAtt,
			ConstraintComparator comparator)
		{
			this.oConstraintList.Add(
				new LinearZeroConstraint(iAtt + 1, comparator));
			this.bNeedsSave	= true;

			return bNeedsSave;
		}

		public void GetTwoLinearsConstraint(int iIdx,
			out int iAtt1,
			out ConstraintComparator comparator,
			out int iAtt2)
		{
			if (iIdx < 0 || iIdx >= this.oConstraintList.ConstraintCount)
				throw new ArgumentException();

			if (!(this.oConstraintList[iIdx] is TwoLinearsConstraint))
				throw new ArgumentException();

			// Both attribute numbers are converted from 1-based storage to 0-based results.
			TwoLinearsConstraint constraint = this.oConstraintList[iIdx] as TwoLinearsConstraint;
			iAtt1			= constraint.Attribute1 - 1;
			comparator		= constraint.Comparator;
			iAtt2			= constraint.Attribute2 - 1;
		}

		public bool SetTwoLinearsConstraint(int iIdx,
			int iAtt1,
			ConstraintComparator comparator,
			int iAtt2)
		{
			if (iIdx < 0 || iIdx >= this.oConstraintList.ConstraintCount)
				throw new ArgumentException();

			if (this.oConstraintList[iIdx] is TwoLinearsConstraint)
			{
				TwoLinearsConstraint constraint	= this.oConstraintList[iIdx] as TwoLinearsConstraint;
				if (iAtt1 + 1 != constraint.Attribute1 ||
					comparator != constraint.Comparator ||
					iAtt2 + 1 != constraint.Attribute2)
				{
					constraint.Attribute1		= iAtt1 + 1;
					constraint.Comparator		= comparator;
					constraint.Attribute2		= iAtt2 + 1;
					this.bNeedsSave				= true;
				}
			}
			else
			{
				// A different constraint type at this index is replaced by a new two-linears
				// constraint.
				this.oConstraintList[iIdx]		= new TwoLinearsConstraint(iAtt1 + 1, comparator, iAtt2 + 1);
				this.bNeedsSave					= true;
			}

			return bNeedsSave;
		}

		public bool AddTwoLinearsConstraint(
			int iAtt1,
			ConstraintComparator comparator,
			int iAtt2)
		{
			this.oConstraintList.Add(
				new TwoLinearsConstraint(iAtt1 + 1, comparator, iAtt2 + 1));
			this.bNeedsSave = true;

			return bNeedsSave;
		}

		/// <summary>
		/// Later constraints move down one index; they are referred to by position only in this
		/// interface and in the error messages.
		/// </summary>
		public bool RemoveConstraint(int iIdx)
		{
			if (iIdx < 0 || iIdx >= this.oConstraintList.ConstraintCount)
				throw new ArgumentException();

			this.oConstraintList.Remove(iIdx);
			this.bNeedsSave = true;

			return bNeedsSave;
		}

		//
		// IRespondentFilters
		//

		public int GetRespondentFilterCount()
		{
			return this.oRespondentFilterList.FilterCount;
		}

		public void GetRespondentFilter(int iIdx,
			out int iVariable,
			out RespondentFilterComparator comparator,
			out double dCompareValue)
		{
			if (iIdx < 0 || iIdx >= this.oRespondentFilterList.FilterCount)
				throw new ArgumentException();

			// The filter variable is stored and returned as given, without the 1-based offset used
			// for constraints.
			iVariable = this.oRespondentFilterList[iIdx].Variable;
			comparator = this.oRespondentFilterList[iIdx].Comparator;
			dCompareValue = this.oRespondentFilterList[iIdx].CompareValue;
		}

		public bool SetRespondentFilter(int iIdx,
			int iVariable,
			RespondentFilterComparator comparator,
			double dCompareValue)
		{
			if (iIdx < 0 || iIdx >= this.oRespondentFilterList.FilterCount)
				throw new ArgumentException();

			// The compare value uses exact double equality, so a value that differs only in its
			// last bit still counts as a change.
			if (this.oRespondentFilterList[iIdx].Variable != iVariable ||
				this.oRespondentFilterList[iIdx].Comparator != comparator ||
				this.oRespondentFilterList[iIdx].CompareValue != dCompareValue)
			{
				this.oRespondentFilterList[iIdx].Variable = iVariable;
				this.oRespondentFilterList[iIdx].Comparator = comparator;
				this.oRespondentFilterList[iIdx].CompareValue = dCompareValue;
				this.bNeedsSave = true;
			}

			return bNeedsSave;
		}

		public bool AddRespondentFilter(int iVariable,
			RespondentFilterComparator comparator,
			double dCompareValue)
		{
			this.oRespondentFilterList.Add(
				new RespondentFilter(iVariable, comparator, dCompareValue));
			this.bNeedsSave = true;

			return bNeedsSave;
		}

		public bool RemoveRespondentFilter(int iIdx)
		{
			if (iIdx < 0 || iIdx >= this.oRespondentFilterList.FilterCount)
				throw new ArgumentException();

			this.oRespondentFilterList.Remove(iIdx);
			this.bNeedsSave = true;

			return bNeedsSave;
		}

		//
		// IPriorCovarianceMatrix
		//

		public int GetNumPriorCovarianceMatrixVariables()
		{
			return this.oPriorCovarianceMatrix.NumVariables;
		}

		public bool SetNumPriorCovarianceMatrixVariables(int iNumVars)
		{
			// Zero variables is allowed; only negative counts are rejected.
			if (iNumVars < 0)
				throw new ArgumentException();

			if (this.oPriorCovarianceMatrix.NumVariables != iNumVars)
			{
				this.oPriorCovarianceMatrix.NumVariables = iNumVars;
				this.bNeedsSave = true;
			}

			return bNeedsSave;
		}

		public double[,] GetPriorCovarianceMatrix()
		{
			return this.oPriorCovarianceMatrix.GetMatrix();
		}

		public bool SetPriorCovarianceMatrix(double[,] matrix)
		{
			// The matrix must be square, and a null matrix throws NullReferenceException here. A
			// different size replaces the matrix outright.
			if (matrix.GetLength(0) != matrix.GetLength(1))
				throw new ArgumentException();

			if (matrix.GetLength(0) != this.oPriorCovarianceMatrix.NumVariables)
			{
				this.oPriorCovarianceMatrix.SetMatrix(matrix);
				this.bNeedsSave = true;
			}
			else
			{
				// At equal size the cells are compared one by one, and the first difference
				// replaces the whole matrix. The break leaves only the inner loop, so later rows
				// are still compared. An identical matrix leaves the dirty flag untouched.
				for (int i = 0; i < matrix.GetLength(0); i++)
					for (int j = 0; j < matrix.GetLength(1); j++)
						if (matrix[i, j] != this.oPriorCovarianceMatrix[i,j])
						{
							this.oPriorCovarianceMatrix.SetMatrix(matrix);
							this.bNeedsSave = true;
							break;
						}
			}

			return bNeedsSave;
		}

		//
		// IExportLegacyFiles
		//

		public void CreateVALFile(IStatus IStatus, IInterfaceFeedback ICallback)
		{
			// Writes a VAL file next to the project, with one entry per attribute in table order.
			// Two optional confirmations come first; declining either returns before any status
			// message is set, which is why those returns skip RestoreDefaultMessage. Any exception
			// is caught and reported only as a generic message.
			try
			{
				// Query if the user wants to make an unnecessary file
				bool bVALRelevent			= false;
				bool bVALNeedsMinMax		= false;
				// The file matters only if some attribute is linear or user-specified. Only
				// user-specified attributes need the costly scan of the data file for minimum and
				// maximum.
				foreach (Attribute att in this.oAttributeTable.Attributes)
				{
					bVALRelevent |=
						att.CodingMethod == AttributeCodingMethod.Linear ||
						att.CodingMethod == AttributeCodingMethod.UserSpecified;
					bVALNeedsMinMax |=
						att.CodingMethod == AttributeCodingMethod.UserSpecified;
				}
				if (!bVALRelevent)
				{
					if (ICallback != null &&
						ICallback.RequestFeedback(
							InterfaceFeedbackStyle.Information,
							"There are no linear or user-specified attributes, so there " +
							"is no need to create a VAL file.  Do you wish to continue?",
							"Create VAL File",
							InterfaceFeedbackOptions.YesNo) == DialogResult.No)
					{
						return;
					}
				}

				// Query if the user wants to create an expensive file
				if (bVALNeedsMinMax)
				{
					if (ICallback != null &&
						ICallback.RequestFeedback(
							InterfaceFeedbackStyle.Information,
							"One or more attributes have user-specified values.  In order to " +
							"create the VAL file, the data file must scan the " +
							"minimum and maximum values for those attributes.  These two values " +
							"will then be used in the VAL output.  Do you wish to continue?",
							"Create VAL File",
							InterfaceFeedbackOptions.YesNo) == DialogResult.No)
					{
						return;
					}
				}

				ChoiceDataFile oDataFile	= null;
				IStatus.SetMessage("Creating VAL file, please wait...");
				// Entries are collected in table order and copied into a typed array at the end.
				ArrayList aoValues = new ArrayList();
				for (int i = 0; i < this.oAttributeTable.AttributeCount; i++)
				{
					Attribute	oAttribute = this.oAttributeTable[i];
					switch (oAttribute.CodingMethod)
					{
						// Part-worth levels are written as their positions 1..n, not as their
						// stored values, so three levels become 1, 2, 3.
						case AttributeCodingMethod.PartWorth:
						{
							VALFileExport.VALFileInfo info;
							info.Label		= oAttribute.Label;
							info.Values		= new double[oAttribute.LevelCount];
							for (int j = 0; j < oAttribute.LevelCount; j++)
								info.Values[j] = (j + 1);
							aoValues.Add(info);
							break;
						}
						// Linear attributes carry their stored level values into the file.
						case AttributeCodingMethod.Linear:
						{
							VALFileExport.VALFileInfo info;
							info.Label		= oAttribute.Label;
							info.Values		= new double[oAttribute.LevelCount];
							for (int j = 0; j < oAttribute.LevelCount; j++)
								info.Values[j] = oAttribute[j].Value;
							aoValues.Add(info);
							break;
						}
						case AttributeCodingMethod.UserSpecified:
						{
							// Scan min/max values
							if (oDataFile == null)
							{
								// The data file is opened only when a user-specified attribute is
								// reached. It is closed and cleared after each one, so every such
								// attribute causes a fresh read.
								oDataFile = new ChoiceDataFile(this.strDataFile);
								oDataFile.Read(IStatus, false);
							}
							
							// The scan starts from extreme values. If no concept is scanned at
							// all, the written minimum stays double.MaxValue and the maximum
							// double.MinValue.
							double dMin = double.MaxValue;
							double dMax = double.MinValue;
							foreach (CBCRespondent resp in oDataFile.Respondents)
								foreach (ChoiceTask task in resp.Tasks)
								{
									// When a none option is present the count drops by one, so the
									// last concept is left out. Column i of the concept matrix is
									// read as attribute i; values 2.5, 7 and 4 across concepts
									// give minimum 2.5 and maximum 7.
									int iConceptCount = task.NumConcepts;
									if (task.NoneOption == ChoiceTaskNoneOption.Present)
										iConceptCount--;
									for (int j = 0; j < iConceptCount; j++)
									{
										dMin			= Math.Min(dMin, task.Concepts[j,i]);
										dMax			= Math.Max(dMax, task.Concepts[j,i]);
									}
								}
							VALFileExport.VALFileInfo info;
							info.Label		= oAttribute.Label;
							// A user-specified entry always holds two values, minimum then
							// maximum, whatever its level count.
							info.Values		= new double[2];
							info.Values[0]	= dMin;
							info.Values[1]	= dMax;
							aoValues.Add(info);
							oDataFile.Close();
							oDataFile		= null;
							break;
						}
						case AttributeCodingMethod.Excluded:
						{
							VALFileExport.VALFileInfo info;
							info.Label		= oAttribute.Label;
							info.Values		= new double[oAttribute.LevelCount];
							for (int j = 0; j < oAttribute.LevelCount; j++)
								info.Values[j] = (j + 1);
							aoValues.Add(info);
							break;
						}
					}
				}

				VALFileExport.VALFileInfo[] aoData	= new VALFileExport.VALFileInfo[aoValues.Count];
				aoValues.CopyTo(aoData);
				// ChangeExtension swaps only the extension, so study.miridex becomes study.val in
				// the same folder.
				VALFileExport oMainEff				= new VALFileExport(Path.ChangeExtension(this.strProjectFile, ".val"));
				oMainEff.Values						= aoData;
				oMainEff.Write();

				if (ICallback != null)
					ICallback.RequestFeedback(InterfaceFeedbackStyle.Information,
						string.Format("The file '{0}' was written successfully.",
						Path.ChangeExtension(strProjectFile, ".val")),
						"Create VAL File",
						InterfaceFeedbackOptions.None);
			}
			catch
			{
				// Failures of any step, including the write, end up here with one generic message;
				// the status message is still restored below.
				if (ICallback != null)
					ICallback.RequestFeedback(InterfaceFeedbackStyle.Information,
						"There was an error creating the VAL file.  Please check the project or data " +
						"file for errors.",
						"Create VAL File",
						InterfaceFeedbackOptions.None);
			}

			IStatus.RestoreDefaultMessage();
		}

		//
		// Static functions
		//

		// IBraleRia
		public static IBraleRia Create(string[] astrFiles, bool bAddBakExtensions, IStatus IStatus)
		{
			// Import returns true or throws, so import errors reach the caller as exceptions.
			BraleRia Prj = new BraleRia();

			if (!Prj.Import(astrFiles, bAddBakExtensions, IStatus))
				return null;

			return Prj;
		}

		public static IBraleRia Open(string strMIRIDEXFile)
		{
			// Load returns true or throws, so a missing or malformed project file surfaces as an
			// exception.
			BraleRia Prj = new BraleRia();

			if (!Prj.Load(strMIRIDEXFile))
				return null;

			return Prj;
		}

		/// <summary>
		/// Runs a full estimation from a saved project path in four stages, each ending the call
		/// with false on failure: a licensing handshake with the caller through IUnlock, unlocking
		/// the build engine, building a temporary work file from the project and data file, and
		/// unlocking and running the estimation engine on that file. Messages go to ICallback only
		/// when not silent. Once created, the temp file is deleted, best effort, before each
		/// return.
		/// </summary>
		public static bool Estimate(
			string strProject,
			IRequireUnlock IUnlock,
			IUserID IUserID,
			bool bSilent,
			CoUtilGraphLib.IUtilityGraph2 IUtilGraph,
			IntPtr ipParentWindowHandle,
			IStatus IStatus,
			IInterfaceFeedback ICallback,
			IApplicationSettings IAppSettings)
		{
			// Unlock
			if (IUnlock != null)
			{
				// The caller's A key is verified first. This module then sends its own A key, and
				// the caller must accept it before its B key is requested and verified. The caller
				// learns each outcome through ReturnUnlockA and ReturnUnlockB. A null IUnlock
				// means no handshake can happen, and the module reports itself locked.
				UnlockModule UnlockDll		= new UnlockModule();
				UnlockDll.Init();
				UnlockDll.SetPrimes(ModulePrimes.BraleRia_v4);
				int[]	anBuffer			= null;
				IUnlock.RequestUnlockA(out anBuffer);
				if (UnlockDll.VerifyClientUnlockAKey(anBuffer))
				{
					UnlockDll.GenerateServerUnlockAKey(out anBuffer);
					if (IUnlock.ReturnUnlockA(true, anBuffer))
					{
						IUnlock.RequestUnlockB(out anBuffer);
						if (UnlockDll.VerifyClientUnlockBKey(anBuffer))
						{
							IUnlock.ReturnUnlockB(true);
						}
						else
						{
							IUnlock.ReturnUnlockB(false);
							if (!bSilent && ICallback != null)
								ICallback.RequestFeedback(
									InterfaceFeedbackStyle.Information,
									"The client could not be validated.",
									"Module Locked",
									InterfaceFeedbackOptions.OKOnly);
							return false;
						}
					}
					else
					{
						// The caller declined this module's A key; nothing further is sent before
						// returning.
						if (!bSilent && ICallback != null)
								ICallback.RequestFeedback(
									InterfaceFeedbackStyle.Information,
									"The client rejected the connection to this module.  The client may be newer than this module.",
									"Module Locked",
									InterfaceFeedbackOptions.OKOnly);
						return false;
					}
				}
				else
				{
					IUnlock.ReturnUnlockA(false, null);
					if (!bSilent && ICallback != null)
						ICallback.RequestFeedback(
							InterfaceFeedbackStyle.Information,
							"The client could not be validated.",
							"Module Locked",
							InterfaceFeedbackOptions.OKOnly);
					return false;
				}		
			}
			else
			{
				if (!bSilent && ICallback != null)
					ICallback.RequestFeedback(
						InterfaceFeedbackStyle.Information,
						"This module is locked.",
						"Module Locked",
						InterfaceFeedbackOptions.OKOnly);
				return false;
			}

			// Create & Unlock engine
			CoCBCBuildLib.ICBCBuild oEngine					= new CoCBCBuildLib.CBCBuildClass();
			// The build engine is a COM object, and its unlock interface is obtained by casting.
			// The same two-step exchange runs with this module in the client role, and every
			// failing step throws so a single catch reports it.
			SSIUnlockModuleLib.IUnlockModule oSSIEngine		= (oEngine as SSIUnlockModuleLib.IUnlockModule);
			try
			{
				UnlockModule UnlockDll			= new UnlockModule();
				UnlockDll.Init();
				UnlockDll.SetPrimes(ModulePrimes.CBCBuild_v4);

				int[] anBuffer					= null;

				UnlockDll.GenerateClientUnlockAKey(out anBuffer);
				if (oSSIEngine.UnlockA(out anBuffer))
				{
					if (UnlockDll.VerifyServerUnlockAKey(anBuffer))
					{
						UnlockDll.GenerateClientUnlockBKey(out anBuffer);
						if (!oSSIEngine.UnlockB(out anBuffer))
						{
							throw new Exception("The build module could not be unlocked.  " +
								"Please make sure the module is the correct version.");
						}
					}
					else
					{
						throw new Exception("The build module could not be unlocked.  " +
							"Please make sure the module is the correct version.");
					}
				}
				else
				{
					throw new Exception("The build module could not be unlocked.  " +
						"Please make sure the module is the correct version.");
				}
			}
			catch (Exception e)
			{
				if (!bSilent && ICallback != null)
					ICallback.RequestFeedback(
						InterfaceFeedbackStyle.Information,
						e.Message,
						"Build engine creation error",
						InterfaceFeedbackOptions.OKOnly);
				return false;
			}

			// Build
			StringBuilder strBuildLog				= new StringBuilder();
			// GetTempFileName creates an empty file with a unique name. The build engine writes
			// into it, and the estimation engine later reads it.
			string strTempFile						= System.IO.Path.GetTempFileName();
			try
			{
				// Project
				BraleRia Prj					= new BraleRia();
				// The project is reloaded from disk rather than taken from an open instance, so
				// only saved state is estimated. A missing project or data file throws into the
				// catch below, which reports and cleans up.
				if (!File.Exists(strProject))
					throw new Exception("The project file '" + strProject + "' does not exist.");
				Prj.Load(strProject);
				if (!File.Exists(Prj.strDataFile))
					throw new Exception("The data file '" + Prj.strDataFile + "' does not exist.");

				// Query for critical errors
				QueryErrorInfo[] aoErrors		= null;
				// Only entries of type Error abort, and the first one becomes the exception
				// message. Warnings such as the unsaved-project one do not stop the build.
				Prj.QueryErrors(out aoErrors);
				foreach (QueryErrorInfo error in aoErrors)
					if (error.Type == QueryErrorInfo.ErrorType.Error)
						throw new Exception(error.Text);

				strBuildLog.AppendFormat("\n\nCBC/HB Build Process ({0})\n=====================================================\nData File: {1}\n\n",
					DateTime.Now, Prj.strDataFile);

				// Attributes
				if (IStatus != null)
					IStatus.SetMessage("Building attributes...");

				strBuildLog.Append("Attribute              Coding           Levels\n-----------------------------------------------------\n");
				for (int i = 0; i < Prj.oAttributeTable.AttributeCount; i++)
				{
					Attribute oAtt				= Prj.oAttributeTable[i];
					// Attributes go to the engine in table order, so each position serves as the
					// index in the level and interaction calls. In the log, each label is padded
					// to 20 characters and then cut to 20 to keep the columns aligned: a
					// 25-character label loses its last 5.
					oEngine.AddAttribute(
						oAtt.Label,
						oAtt.CodingMethod,
						oAtt.RankOrder);

					// Logging
					strBuildLog.Append(oAtt.Label.PadRight(20).Substring(0,20));
					switch (oAtt.CodingMethod)
					{
						case AttributeCodingMethod.PartWorth:
						{
							strBuildLog.AppendFormat("   Part Worth       {0}\n", oAtt.LevelCount);
							break;
						}
						case AttributeCodingMethod.Linear:
						{
							strBuildLog.Append("   Linear           N/A (Values centered)\n");
							break;
						}
						case AttributeCodingMethod.UserSpecified:
						{
							strBuildLog.Append("   User-specified   N/A\n");
							break;
						}
						case AttributeCodingMethod.Excluded:
						{
							strBuildLog.Append("   Excluded         N/A\n");
							break;
						}
					}

					// (Don't include none options)
					if (oAtt.CodingMethod != AttributeCodingMethod.UserSpecified)
						foreach (AttributeLevel oLev in oAtt.Levels)
							oEngine.AddAttributeLevel(Convert.ToInt16(i), oLev.Label, oLev.Value);
				}

				// Attribute interactions
				if (IStatus != null && Prj.oAttributeTable.InteractionCount > 0)
					IStatus.SetMessage("Building attribute interactions...");
				// Interactions are sent with their stored 0-based attribute numbers.
				// Convert.ToInt16 would throw above 32767, far beyond the 1000 attributes
				// QueryErrors allows.
				foreach (AttributeInteraction oIac in Prj.oAttributeTable.Interactions)
				{
					oEngine.AddInteraction(
						Convert.ToInt16(oIac.Attribute1),
						Convert.ToInt16(oIac.Attribute2));

					// Logging
					strBuildLog.AppendFormat("'{0}' interacts with '{1}'\n",
						Prj.oAttributeTable[oIac.Attribute1].Label, Prj.oAttributeTable[oIac.Attribute2].Label);
				}

				// Data file
				if (IStatus != null)
					IStatus.SetMessage("Preparing data file...");

				ChoiceDataFile oChoiceDataFile		= new ChoiceDataFile(Prj.strDataFile);
				// A false Read ends the build without any message; the temp file is removed first.
				if(!oChoiceDataFile.Read(IStatus))
				{
					try{File.Delete(strTempFile);}catch{}
					return false;
				}

				// One more parameter is counted when none is estimated and the data file has a
				// none option present or ignored, so 12 variables become 13. This total is
				// compared later with a restart file's effect count.
				int nEstimationVars					= Prj.oAttributeTable.VariableCount;
				if ((bool)Prj.bEstimateNoneIfPresent &&
					(oChoiceDataFile.NoneOption	== ChoiceTaskNoneOption.Present ||
					oChoiceDataFile.NoneOption == ChoiceTaskNoneOption.Ignored))
				{
					nEstimationVars++;
					strBuildLog.AppendFormat("\nThe number of parameters to be estimated (including 'None') is {0}.\n", nEstimationVars);
				}
				else
				{
					strBuildLog.AppendFormat("\nThe number of parameters to be estimated is {0}.\n", nEstimationVars);
				}

				// Build respondent filters
				if (Prj.oRespondentFilterList.Enabled)
				{
					// Filters reach the engine only while the list is enabled; each one is also
					// echoed to the log with its comparator as a symbol.
					strBuildLog.Append("\nRespondent Filters\n-----------------------------------------------------\n");
					if (IStatus != null)
						IStatus.SetMessage("Building respondent filters...");
					foreach (RespondentFilter oFilter in Prj.oRespondentFilterList.Filters)
					{
						oEngine.AddRespondentFilter(
							oFilter.Variable,
							oFilter.Comparator,
							oFilter.CompareValue);

						// Logging
						switch (oFilter.Comparator)
						{
							case RespondentFilterComparator.Equal:				strBuildLog.AppendFormat("(Variable {0}) = {1}\n",  oFilter.Variable, oFilter.CompareValue); break;
							case RespondentFilterComparator.NotEqual:			strBuildLog.AppendFormat("(Variable {0}) != {1}\n", oFilter.Variable, oFilter.CompareValue); break;
							case RespondentFilterComparator.GreaterThan:		strBuildLog.AppendFormat("(Variable {0}) > {1}\n",  oFilter.Variable, oFilter.CompareValue); break;
							case RespondentFilterComparator.GreaterThanOrEqual:	strBuildLog.AppendFormat("(Variable {0}) >= {1}\n", oFilter.Variable, oFilter.CompareValue); break;
							case RespondentFilterComparator.LessThan:			strBuildLog.AppendFormat("(Variable {0}) < {1}\n",  oFilter.Variable, oFilter.CompareValue); break;
							case RespondentFilterComparator.LessThanOrEqual:	strBuildLog.AppendFormat("(Variable {0}) <= {1}\n", oFilter.Variable, oFilter.CompareValue); break;
						}
					}
				}

				// Excluded tasks
				if (Prj.oTaskList.TaskCount != Prj.oTaskList.IncludedTaskCount)
				{
					// The included tasks are listed only when at least one task is excluded;
					// otherwise a single line says all are included.
					strBuildLog.Append("\nIncluded Tasks\n-----------------------------------------------------\n");
					if (IStatus != null)
						IStatus.SetMessage("Building task list...");
					foreach (ChoiceTaskList.ChoiceTaskListItem oItem in Prj.oTaskList.Tasks)
					{
						// Logging
						if (oItem.IncludeTask)
							strBuildLog.AppendFormat("{0}\n", oItem.TaskLabel);
					}
				}
				else
				{
					strBuildLog.Append("\nAll tasks are included in estimation.\n");
				}

				// Misc information
				if (IStatus != null)
					IStatus.SetMessage("Preparing project data...");

				// The data file's none option and the project's estimate-none flag go to the
				// engine together, so the engine sees both.
				oEngine.SetNoneOption(
					oChoiceDataFile.NoneOption,
					(bool)Prj.bEstimateNoneIfPresent);
				// Set new variable here according to whether it is a constant sum dataset or not
				oEngine.SetTaskWeight(Prj.IsConstantSumData() ? (double)Prj.dTaskWeight : 1);
				oEngine.SetVariableCoding(Prj.enumVariableCoding);

				// Engine configuration settings
				MemoryFile oMemoryFile				= new MemoryFile();

				// Version
				oMemoryFile.Write(263168);

				// Ident
				oMemoryFile.Write("Contoso Analytics CBC/HB - " + Prj.GetProjectFileName());

				// WorkFile Ident
				oMemoryFile.Write(System.IO.Path.ChangeExtension(Prj.GetProjectFileName(), null));

				// Burn in counter
				oMemoryFile.Write((int)Prj.iNumBurnInIterations);

				// Saved iterations
				oMemoryFile.Write((int)Prj.iNumSavedDraws);

				// Skip draw
				oMemoryFile.Write((bool)Prj.bSaveDraws ? (int)Prj.iSkipDraw : 1);

				// Skip log
				oMemoryFile.Write((int)Prj.iSkipLog);

				// Save counter
				oMemoryFile.Write((bool)Prj.bSaveDraws);

				// Task weight (for constant sum data)
				// Set new variable here according to whether it is a constant sum dataset or not
				oMemoryFile.Write(Prj.IsConstantSumData() ? (double)Prj.dTaskWeight : 1);

				// None if present
				oMemoryFile.Write((bool)Prj.bEstimateNoneIfPresent);

				// Constraints
				if (Prj.oConstraintList.Enabled && Prj.oConstraintList.ConstraintCount > 0)
				{
					// Layout of the constraint block: an Int16 count, then for each constraint an
					// Int16 type followed by its fields as 0-based Int16 values. A disabled or
					// empty list writes just a count of 0. The engine reads this buffer back in
					// write order, so inserting, removing or reordering any Write in the sequence
					// shifts every later field.
					oMemoryFile.Write(Convert.ToInt16(Prj.oConstraintList.ConstraintCount));
					for (int i = 0; i < Prj.oConstraintList.ConstraintCount; i++)
					{
						oMemoryFile.Write(Convert.ToInt16(Prj.oConstraintList[i].Type));
						switch (Prj.oConstraintList[i].Type)
						{
							case ConstraintType.Level:
							{
								LevelConstraint constraint	= Prj.oConstraintList[i] as LevelConstraint;
								// Stored 1-based numbers go out 0-based, so attribute 3 with
								// levels 1 and 2 is written as 2, 0, 1.
								oMemoryFile.Write(Convert.ToInt16(constraint.Attribute - 1));
								oMemoryFile.Write(Convert.ToInt16(constraint.Level1 - 1));
								oMemoryFile.Write(Convert.ToInt16(constraint.Level2 - 1));
								break;
							}
							case ConstraintType.LinearZero:
							{
								LinearZeroConstraint constraint	= Prj.oConstraintList[i] as LinearZeroConstraint;
								oMemoryFile.Write(Convert.ToInt16(constraint.Attribute - 1));
								// The comparator enum is written as its Int16 value.
								oMemoryFile.Write(Convert.ToInt16(constraint.Comparator));
								break;
							}
							case ConstraintType.TwoLinears:
							{
								TwoLinearsConstraint constraint	= Prj.oConstraintList[i] as TwoLinearsConstraint;
								oMemoryFile.Write(Convert.ToInt16(constraint.Attribute1 - 1));
								oMemoryFile.Write(Convert.ToInt16(constraint.Comparator));
								oMemoryFile.Write(Convert.ToInt16(constraint.Attribute2 - 1));
								break;
							}
						}
					}
				}
				else
				{
					// Without constraints only the zero count is written, so the reader still
					// finds the next field where it expects it.
					oMemoryFile.Write(Convert.ToInt16(0));
				}

				// Variable coding
				oMemoryFile.Write(Convert.ToInt16(Prj.enumVariableCoding));

				// Use smart start
				oMemoryFile.Write((bool)Prj.bUseSmartStart);

				// Prior degrees of freedom
				oMemoryFile.Write((int)Prj.iPriorDegreesOfFreedom);

				// Prior variance
				oMemoryFile.Write((double)Prj.dPriorVariance);

				// Prior covariance matrix
				oMemoryFile.Write(Prj.oPriorCovarianceMatrix.Enabled);
				// The enabled flag was written just before. When it is on, the size n follows,
				// then n×n doubles row by row: n = 3 writes 9 values with cell [0,1] second. When
				// it is off, nothing follows the flag.
				if (Prj.oPriorCovarianceMatrix.Enabled)
				{
					oMemoryFile.Write(Prj.oPriorCovarianceMatrix.NumVariables);
					for (int i = 0; i < Prj.oPriorCovarianceMatrix.NumVariables; i++)
						for (int j = 0; j < Prj.oPriorCovarianceMatrix.NumVariables; j++)
							oMemoryFile.Write(Prj.oPriorCovarianceMatrix[i,j]);
				}

				// Random seed
				oMemoryFile.Write((int)Prj.iRandomSeed);

				// Set the graph disabled flag
				oMemoryFile.Write(bSilent);

				// Future file support
				foreach (bool bInclude in IAppSettings.Include)
					oMemoryFile.Write(bInclude);

				// Memory management settings
				oMemoryFile.Write(Convert.ToInt16(IAppSettings.MemoryScheme));
				// Sizes are written only for the Specified scheme, with no count in front of them.
				if (IAppSettings.MemoryScheme == MemoryManagementScheme.Specified)
					foreach (int iSize in IAppSettings.Sizes)
						oMemoryFile.Write(iSize);

				// Graphics options
				oMemoryFile.Write(Convert.ToInt16(IAppSettings.GraphData));

				// Setup engine variables IN A WRITE(0)-READ(1) MANNER
				byte[] bufEngineParams				= oMemoryFile.BufferContents;
				// The finished buffer is handed over by ref, together with the engine signature,
				// before StartBuild is called with the temp file.
				oEngine.SetEngineInfo(
					CoCBCBuildLib.ENUM_ENGINE_SIGNATURE.ENGINE_SIGNATURE,
					ref bufEngineParams);

				// Start build
				oEngine.StartBuild(strTempFile);

				// Respondent setup
				int nRespondents					= oChoiceDataFile.Respondents.Count;
				// The caps apply to the first respondents in file order: 250 for academic licenses
				// and 5 in demonstration mode, as the log text states.
				if (IUserID.Size == ProductSize.Academic)
				{
					strBuildLog.AppendFormat("\nAcademic licenses are limited to {0} respondents.\n", 250);
					nRespondents					= Math.Min(nRespondents, 250);
				}
				if (IUserID.Size == ProductSize.Demonstration)
				{
					strBuildLog.AppendFormat("\nDemonstration mode is limited to {0} respondents.\n", 5);
					nRespondents					= Math.Min(nRespondents, 5);
				}
				string strDataChanges			= string.Empty;

				// Respondent loop
				if (IStatus != null)
				{
					IStatus.EnableCancel(true);
					IStatus.EnableVisualProgress(true);
					IStatus.SetParameters(0, nRespondents, 1);
					IStatus.SetPosition(0);
					IStatus.Begin();
				}
				for (int i = 0; i < nRespondents; i++)
				{
					CBCRespondent oResp			= oChoiceDataFile.Respondents[i];
					double[] demographics		= null != oResp.Demographics ? oResp.Demographics : new double[0];
					// The same included-task count is sent for every respondent.
					short wTaskCount			= Convert.ToInt16(Prj.oTaskList.IncludedTaskCount);

					// A false return skips the respondent: its message is logged, and no tasks,
					// AddRespondent call or cancel check follow for it.
					if (oEngine.PrepRespondent(
						oResp.RespondentNumber,
						ref demographics,
						wTaskCount,
						out strDataChanges))
					{
						if (IStatus != null)
							IStatus.IncrementPosition(string.Format("Building respondent {0} ({1}/{2})...", oResp.RespondentNumber, i+1, oChoiceDataFile.Respondents.Count));

						// Check to make sure that tasks in project file are identical to data file tasks
						if (oResp.NumTasks > Prj.oTaskList.TaskCount)
							throw new Exception("A respondent has more tasks than are found in the task filter.  Please rebuild the task filter before continuing.");

						// Task loop
						for (int j = 0; j < oResp.NumTasks; j++)
						{
							// Tasks are matched to the project's task list by position, so
							// respondent task j uses include flag j. That is why a respondent with
							// more tasks than the list throws just above.
							ChoiceTask oTask			= oResp.Tasks[j];

							if (Prj.oTaskList[j].IncludeTask)
							{
								// Array conversion
								double[] concepts	= new double[oTask.NumConcepts * oTask.NumAttsPerConcept];
								// Flattened row by row: concept k, attribute l lands at k ×
								// NumAttsPerConcept + l. With 3 concepts of 4 attributes, 12
								// values result, and concept 2, attribute 1 sits at index 9.
								int iConcept		= 0;
								for (int k = 0; k < oTask.NumConcepts; k++)
								{
									for (int l = 0; l < oTask.NumAttsPerConcept; l++)
									{
										concepts[iConcept++] = oTask.Concepts[k, l];
									}
								}
								// Response cast
								double[] responses = oTask.Responses;

								// Prep task
								if (!oEngine.PrepTask(
									Convert.ToInt16(oTask.NumConcepts),
									Convert.ToInt16(oTask.NumAttsPerConcept),
									oTask.NoneOption,
									ref concepts,
									ref responses,
									oTask.DualResponseChoice,
									out strDataChanges))
								{
									// A false PrepTask only adds the engine's change notes to the
									// log; the build goes on with the next task.
									strBuildLog.AppendFormat("\n\n{0}", strDataChanges);
								}
							}
						}// end Task loop

						// Add the respondent
						if (!oEngine.AddRespondent(out strDataChanges))
						{
							// The engine's notes on the respondent are logged; the build continues
							// either way.
							strBuildLog.AppendFormat("\n\n{0}", strDataChanges);
						}

						// Check if canceled
						if (IStatus != null && IStatus.CheckForCancel())
						{
							// Cancel is checked after each added respondent. The data file is
							// closed and the temp file removed before returning false.
							IStatus.End();
							IStatus.RestoreDefaultMessage();
							oChoiceDataFile.Close();
							try{File.Delete(strTempFile);}catch{}
							return false;
						}
					}
					else
					{
						// Validation error
						strBuildLog.Append(strDataChanges);
						// Logs the validation text and moves on to the next respondent.
						continue;
					}
				}// end Respondent loop

				if (IStatus != null)
				{
					IStatus.End();
					IStatus.RestoreDefaultMessage();
				}

				int iIncludedRespondents			= 0;
				int iOmittedRespondents				= 0;
				// EndBuild returns its closing notes along with the included and omitted
				// respondent counts.
				strDataChanges						= oEngine.EndBuild(out iIncludedRespondents, out iOmittedRespondents);
				oChoiceDataFile.Close();

				// Report
				bool bReportGenerated				= false;
				// The report and the restart offer exist only when at least one respondent was
				// included.
				if (iIncludedRespondents > 0)
				{
					// Restart file support
					string strRestartFile			= System.IO.Path.ChangeExtension(strProject, ".restart");
					// A restart file is offered only interactively. It counts as compatible when
					// its respondent count equals the included count and its effect count equals
					// nEstimationVars. An accepted file is copied to .res and removed, so it is
					// not offered again.
					if (!bSilent && ICallback != null && File.Exists(strRestartFile))
					{
						// Load restart file information
						int iRestartRespondents		= 0;
						int iRestartEffects			= 0;
						int iRestartDraws			= 0;
						RestartFile.Read(strRestartFile, out iRestartRespondents, out iRestartEffects, out iRestartDraws);

						// Is it compatible with the current build?
						if (iRestartRespondents == iIncludedRespondents && iRestartEffects == nEstimationVars)
						{
							string strRestartQuery		= string.Format("A compatible restart file is available containing {0} iterations.  " +
								"Would you like to use these data in estimation?", iRestartDraws);
							if (ICallback.RequestFeedback(
								InterfaceFeedbackStyle.Information,
								strRestartQuery,
								"Restart data available",
								InterfaceFeedbackOptions.YesNo) == DialogResult.Yes)
							{
								// Prepare the restart file
								File.Copy(strRestartFile, Path.ChangeExtension(strProject, ".res"), true);
								File.Delete(strRestartFile);
								strDataChanges		+= string.Format("Estimation will use restart data from '{0}'.", strRestartFile);
							}
						}
					}

					// Generate report
					strBuildLog.Append(strDataChanges);
					// The log is appended to the project's .log file, with each \n turned into
					// \r\n. When log writing is off, a warning line goes into the report text
					// instead.
					if (IAppSettings.ShouldWriteExt("log"))
					{
						StreamWriter outWriter = new StreamWriter(
							System.IO.Path.ChangeExtension(Prj.GetProjectFileName(), ".log"),
							true, /*append*/ System.Text.Encoding.UTF8);
						outWriter.Write(strBuildLog.ToString().Replace("\n", "\r\n"));
						outWriter.Close();
					}
					else
					{
						strBuildLog.Append("*Warning: Writing to log file has been turned off.");
					}
					bReportGenerated			= true;
				}
				// Interactive runs show the report. It offers OK and Cancel only when a report was
				// generated, and Cancel aborts before estimation; otherwise only OK is offered.
				if (!bSilent && ICallback != null)
				{
					if (IStatus != null)
					{
						IStatus.SetMessage("Waiting...");
					}

					// Only display cancel button if we have permission to write the file
					if (ICallback.RequestFeedback(
						InterfaceFeedbackStyle.Report,
						strBuildLog.ToString(),
						"Build Report",
						bReportGenerated ?
							InterfaceFeedbackOptions.OKCancel :
							InterfaceFeedbackOptions.OKOnly)
						==
						DialogResult.Cancel)
					{
						if (IStatus != null)
						{
							IStatus.RestoreDefaultMessage();
						}
						try
						{
							System.IO.File.Delete(strTempFile);
						}
						catch {}
						return false;
					}
				}
				else if (!bReportGenerated)
				{
					// A silent run, or one without a callback, stops here when no report was
					// generated.
					if (IStatus != null)
					{
						IStatus.RestoreDefaultMessage();
					}
					try
					{
						System.IO.File.Delete(strTempFile);
					}
					catch {}
					return false;
				}
			}
			catch (Exception e)
			{
				// Any failure in the build stage ends here: the message is shown when interactive,
				// and the temp file is removed.
				if (!bSilent && ICallback != null)
					ICallback.RequestFeedback(
						InterfaceFeedbackStyle.Information,
						e.Message,
						"Build error",
						InterfaceFeedbackOptions.OKOnly);

				if (IStatus != null)
				{
					// In silent mode the error text stays in the status line, the only trace of
					// the failure there.
					if (bSilent)
						IStatus.SetMessage(e.Message);
					else
						IStatus.RestoreDefaultMessage();
					IStatus.End();
				}
				if(File.Exists(strTempFile))
				{
					try{File.Delete(strTempFile);}catch{}
				}
				return false;
			}

			// Estimate
			try
			{
				// Creating the estimation engine inside the try means a failure to create it is
				// reported like a failed unlock.
				CoMIRIDEXEngineLib.ICBCHBEngine oHBEngine				= new CoMIRIDEXEngineLib.MIRIDEXEngineClass();
				SSIUnlockModuleLib.IUnlockModule oSSIHBEngine		= (oHBEngine as SSIUnlockModuleLib.IUnlockModule);

				UnlockModule UnlockDll			= new UnlockModule();
				UnlockDll.Init();
				UnlockDll.SetPrimes(ModulePrimes.MIRIDEXEngine_v4);

				int[] anBuffer					= null;
				UnlockDll.GenerateClientUnlockAKey(out anBuffer);

				if (oSSIHBEngine.UnlockA(out anBuffer))
				{
					if (UnlockDll.VerifyServerUnlockAKey(anBuffer))
					{
						UnlockDll.GenerateClientUnlockBKey(out anBuffer);
						if (oSSIHBEngine.UnlockB(out anBuffer))
						{
							// The graph's parent window is set only for interactive runs with a
							// real window handle.
							if (!bSilent && ipParentWindowHandle != IntPtr.Zero)
								IUtilGraph.SetParentWindow(ipParentWindowHandle.ToInt32());

							if (IStatus != null)
								IStatus.SetMessage("Estimating...");

							// The graph interface is cast through object to the engine library's
							// own interface type, and status updates go through a helper wrapping
							// IStatus.
							oHBEngine.Estimate(strTempFile, (CoMIRIDEXEngineLib.IUtilityGraph2)(object)IUtilGraph, new MIRIDEXStatusHelper(IStatus));
						}
						else
						{
							throw new Exception("The engine module could not be unlocked.  " +
								"Please make sure the module is the correct version.");
						}
					}
					else
					{
						throw new Exception("The engine module could not be unlocked.  " +
							"Please make sure the module is the correct version.");
					}
				}
				else
				{
					throw new Exception("The engine module could not be unlocked.  " +
						"Please make sure the module is the correct version.");
				}
			}
			catch (Exception e)
			{
				// An estimation failure is shown with feedback option None rather than OKOnly as
				// in the earlier stages.
				if (!bSilent && ICallback != null)
					ICallback.RequestFeedback(
						InterfaceFeedbackStyle.Information,
						e.Message,
						"Estimation",
						InterfaceFeedbackOptions.None);

				if (IStatus != null)
					IStatus.RestoreDefaultMessage();
				if(File.Exists(strTempFile))
				{
					try
					{
						File.Delete(strTempFile);
					}
					catch {}
				}
				return false;
			}
			// On success the status message is restored and the temp work file removed before
			// returning true.
			if (IStatus != null)
				IStatus.RestoreDefaultMessage();
			if(File.Exists(strTempFile))
			{
				try
				{
					File.Delete(strTempFile);
				}
				catch {}
			}
			return true;
		}

		// Static values
		public static string FileExtension
		{
			get {
				return FILE_EXT;
			}
		}
		public static string FileFilter
		{
			get {
				return FILE_FILTER;
			}
		}
		public static string DataFileFilter
		{
			get {
				return DATA_FILTER;
			}
		}
		/// <summary>
		/// For example, survey.cho becomes survey.miridex in the same folder.
		/// </summary>
		public static string CreateProjectFileName(string strChoiceFile)
		{
			return Path.ChangeExtension(strChoiceFile, BraleRia.FILE_EXT);
		}

		// Internal classes/structures
		private struct IntegerSetting
		{
			private int	iValue;
			private int	iDefault;
			private int	iMin;
			private int	iMax;

			/// <summary>
			/// The implicit conversion lets a setting be read, compared and cast as a plain int, as
			/// in iValue != this.iSkipDraw; writing still has to go through .Value.
			/// </summary>
			public static implicit operator int(IntegerSetting i)
			{
				return i.Value;
			}

			public int Value
			{
				get {
					return this.iValue;
				}
				set {
					this.iValue = value;
				}
			}

			public int Default
			{
				get {
					return this.iDefault;
				}
			}

			public int Min
			{
				get {
					return this.iMin;
				}
			}

			public int Max
			{
				get {
					return this.iMax;
				}
			}

			/// <summary>
			/// Both bounds are inclusive, so for a 1..100 setting the values 1 and 100 are valid
			/// and 0 and 101 are not.
			/// </summary>
			public bool Valid
			{
				get {
					return this.iValue >= this.iMin && this.iValue <= this.iMax;
				}
			}

			/// <summary>
			/// The value starts at the default; nothing checks that the default lies within the
			/// given range.
			/// </summary>
			public IntegerSetting(int iDefault, int iMin, int iMax)
			{
				this.iValue		= iDefault;
				this.iDefault	= iDefault;
				this.iMin		= iMin;
				this.iMax		= iMax;
			}
		}

		private struct DoubleSetting
		{
			private double	dValue;
			private double	dDefault;
			private double	dMin;
			private double	dMax;

			/// <summary>
			/// Reads as a plain double, as in Estimate's (double)Prj.dTaskWeight cast.
			/// </summary>
			public static implicit operator double(DoubleSetting d)
			{
				return d.Value;
			}

			public double Value
			{
				get {
					return this.dValue;
				}
				set {
					this.dValue	= value;
				}
			}

			public double Default
			{
				get {
					return this.dDefault;
				}
			}

			public double Min
			{
				get {
					return this.dMin;
				}
			}

			public double Max
			{
				get {
					return this.dMax;
				}
			}

			/// <summary>
			/// Inclusive on both ends; NaN fails both comparisons and so is never valid.
			/// </summary>
			public bool Valid
			{
				get {
					return this.dValue >= this.dMin && this.dValue <= this.dMax;
				}
			}

			public DoubleSetting(double dDefault, double dMin, double dMax)
			{
				this.dValue		= dDefault;
				this.dDefault	= dDefault;
				this.dMin		= dMin;
				this.dMax		= dMax;
			}
		}

		/// <summary>
		/// A flag has no range, so unlike the numeric settings this struct has no Min, Max or
		/// Valid.
		/// </summary>
		private struct BooleanSetting
		{
			private bool	bValue;
			private bool	bDefault;

			public static implicit operator bool(BooleanSetting b)
			{
				return b.Value;
			}

			public bool Value
			{
				get {
					return this.bValue;
				}
				set {
					this.bValue = value;
				}
			}

			public bool Default
			{
				get {
					return this.bDefault;
				}
			}

			public BooleanSetting(bool bDefault)
			{
				this.bValue		= bDefault;
				this.bDefault	= bDefault;
			}
		}

		/// <summary>
		/// The serialized shape of a project file: Save writes an instance built by the Params
		/// getter, and Load reads one back. Public fields become XML elements named after them, and
		/// the class name is the root name Load looks for, so renaming the class or a field changes
		/// the file format. The initializers are what a field keeps when a file lacks its element,
		/// because the serializer constructs the object before filling it.
		/// </summary>
		public class BraleRiaParams_v4_0_0
		{
			public string DataFile = string.Empty;
			public AttributeTable AttributeTable = new AttributeTable();
			public ChoiceTaskList TaskList = new ChoiceTaskList();
			public int NumBurnInIterations = 10000;
			public int NumSavedDraws = 10000;
			public int SkipDraw = 5;
			public int SkipLog = 100;
			public bool SaveDraws = false;
			public double TaskWeight = 5.0;
			public bool EstimateNoneIfPresent = true;
			public ConstraintList ConstraintList = new ConstraintList();
			public RespondentFilterList RespondentFilterList = new RespondentFilterList();
			public VariableCoding VariableCoding = VariableCoding.Effects;
			public bool UseSmartStart = true;
			public int PriorDegreesOfFreedom = 5;
			public double PriorVariance = 2.0;
			public PriorCovarianceMatrix PriorCovarianceMatrix = new PriorCovarianceMatrix();
			public int RandomSeed = 0;
			public string Notes = string.Empty;
		}
	}// end class
}// end namespace
