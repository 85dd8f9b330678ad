/*
 * Reads a text data file through a fixed-width or separated-value row reader, builds a DataTable
 * from it and works out a type for each column. ImportData counts the records first and seeks
 * back. It then parses the rows into raw cells, narrowing each column's ColumnType as it goes.
 * Last, ConvertData turns the cells into float or DateTime values and checks the string cells for
 * binary content. The culture held in _locale drives all number and date parsing. For a growing
 * file, the position reached is kept in _lastPos, StartMonitor reopens the file there and watches
 * it, and ReadAndParseData parses what was appended since.
 */
using System;
using System.IO;
using System.Data;
using System.Threading;
using System.Collections;
using System.Resources;
using System.Globalization;

using GALVETIX.Common.DataParser.Streams;

namespace GALVETIX.Common.DataParser
{
    #region TextFileLoader Class
    public class TextFileLoader : DataFileLoader
    {
        #region Private Data members
        /// <summary>
        /// Values stored under the "ColumnType" extended property of each column; Parse only ever
        /// moves a column from NUMERIC to DATETIME to STRING, never back.
        /// </summary>
        private const int           STRING_FIELD    = 0;
        private const int           NUMERIC_FIELD   = 1;
        private const int           DATETIME_FIELD  = 2;

        private int                 _skipLines;
        private bool                _useHeader;
        /// <summary>
        /// Opened by OpenFile and handed again to ImportData(Stream) by every ReadAndParseData
        /// call.
        /// </summary>
        private NoCloseFileStream   _stream     = null;
        private FileSystemWatcher   _watcher    = null;
        /// <summary>
        /// A non-null list makes both the count and the parse pass use FixedWidthFileStream instead
        /// of SVFileStream.
        /// </summary>
        private ArrayList           _separatorPositions = null;
        private string              _separatorSymbolsOrg = null;
        private CultureInfo         _locale = null;
        private bool                _mergeConsecutive = false;
        private bool                _isBinary = false;
        /// <summary>
        /// One entry per line read: null for each skipped lead line, otherwise the per-row list
        /// that the later steps cast to ArrayList and pad to the column count.
        /// </summary>
        private ArrayList           _parseMap = new ArrayList();
        private string              _filePath       = string.Empty;
        /// <summary>
        /// -1 means read from the start; otherwise it is the stream position at the end of the last
        /// import, where OpenFile resumes.
        /// </summary>
        private long                _lastPos        = -1;
        #endregion

        #region Constructor

        public TextFileLoader() : base()
        {
            // _locale must be set before the separator properties are used, since they dereference
            // it directly.
            ResetLocale();
            // Added: 08/20/2004 - Support for monitoring open file
            _watcher = new FileSystemWatcher();
            // The watcher stays disabled until StartMonitor gives it a path and filter.
            _watcher.Changed    += new FileSystemEventHandler(File_Changed);
        }
        #endregion Comstructor

        #region Public Properties
        
        public ArrayList SeparatorPositions
        {
            get {return _separatorPositions;}
            set {
                    _separatorPositions = value;
            }
        }

        public string SeparatorSymbols
        {
            get {return _separatorSymbolsOrg;}
            set {
                    _separatorSymbolsOrg = value;
                }
        }

        public string UserLocale
        {       set 
                {
                    // Any earlier separator overrides are lost here, so set UserLocale before
                    // NumberDecimalSeparator or NumberGroupSeparator. An invalid or neutral
                    // culture name leaves the cloned current culture in place.
                    ResetLocale();
                    try
                    {
                        CultureInfo userLocale = new CultureInfo(value);
                        if (!userLocale.IsNeutralCulture)
                        {
                            _locale = userLocale;
                        }

                    }
                    catch(Exception ){;}
                }
        }

        public string NumberDecimalSeparator
        {
            get {return _locale.NumberFormat.NumberDecimalSeparator;} 
            // Changes only the private copy in _locale, which every later ToSingle and ToDateTime
            // call uses.
            set { _locale.NumberFormat.NumberDecimalSeparator = value;}
        }
        public string NumberGroupSeparator
        {
            get {return _locale.NumberFormat.NumberGroupSeparator;} 
            set { _locale.NumberFormat.NumberGroupSeparator = value; }
        }

        public int SkipLines
        {
            set     {this._skipLines  = value;}
            get     {return _skipLines;         }
        }
        public bool UseHeader
        {
            set     {this._useHeader  = value;}
            get     {return this._useHeader;}
        }

        public bool MergeConsecutive
        {
            set     {this._mergeConsecutive  = value;}
            get     {return this._mergeConsecutive;}
        }

        public bool IsBinary
        {
            get {return _isBinary;}
        }

        public ArrayList ParseMap
        {
            get {return _parseMap;}
        }

        #endregion

        #region Public Methods
        public void ResetLocale()
        {
            // Cloned so that the separator setters can change it without touching the thread's own
            // culture.
            _locale = (CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
        }
        public bool ImportData(string filePath)
        {
            // A fresh import always starts at the beginning of the file, not where a monitored
            // read left off.
            _lastPos = -1;
            OpenFile(filePath);

            return ImportData(_stream);
        }
        private void OpenFile(string filePath)
        {
            try
            {
                _filePath   = filePath;
                // The stream of an earlier import or monitor is closed for real before a new one opens.
                if (_stream != null)
                    _stream.FinalClose();
                // Use bair file stream, below, for tail monitoring
                _stream = new NoCloseFileStream(   filePath,
                                                    FileMode.Open, 
                                                    FileAccess.Read, 
                                                    FileShare.ReadWrite);
                // Only StartMonitor reaches this with a non-negative _lastPos, so reading resumes
                // after the data already imported.
                if (_lastPos >= 0)
                {
                    _stream.Position    = _lastPos;

                }

            }
            catch (Exception e)
            {
                FireImportError(ERRORCODE.LOAD_OPENFILE, Path.GetFileName(filePath), e);
        
                // The error has already been reported through FireImportError; the wrapper keeps
                // the cause as its inner exception.
                throw new Exception(string.Empty, e);
            }
        }


        /// <summary>
        /// Returns every line of the file, not a fixed number, with tabs shown as single spaces,
        /// and sets IsBinary if any line holds a non-whitespace control character.
        /// </summary>
        public ArrayList LoadFilePreview(string filename)
        {

            _isBinary                   = false;
            // Tracks the stage reached, so the error event tells a failed open apart from a failed
            // read.
            ERRORCODE whichStep         = ERRORCODE.NOERROR;
            ArrayList preview           = new ArrayList();
            
            try
            {
                whichStep       = ERRORCODE.LOAD_OPENFILE;
                
                using(StreamReader stream = new StreamReader(filename))
                {
                    whichStep   = ERRORCODE.LOAD_DESERIALIZE;
                    for(int i=0; stream.Peek() >= 0 ; i++)
                    {
                        string data = stream.ReadLine();
                        
                        _isBinary = (_isBinary || IsStringBinary(data));
                        data      = data.Replace("\t", " "); 

                        preview.Add(data);
                    }
                    stream.Close();
                }
            }
            catch (Exception e)
            {
                FireImportError(whichStep, Path.GetFileName(filename), e);                
                throw new Exception(string.Empty, e);
            }
            
            return preview;
        }
                
                
        /// <summary>
        /// Returns false when the load was interrupted, true otherwise; any failure is reported and
        /// rethrown.
        /// </summary>
        public bool ImportData(Stream stream)
        {
            _isBinary                   = false;
            int curRow                  = 0;
            int curCol                  = 0;

            ERRORCODE whichStep     = ERRORCODE.NOERROR;
        
            try
            {
                whichStep   = ERRORCODE.LOAD_OPENSTREAM;
                // Saved so that the parse pass starts from the same point as the count pass, which
                // matters when monitoring resumes mid-file.
                long position   = stream.Position;

                using(StreamReader count_stream = new StreamReader(stream))
                using(StreamReader parse_stream = new StreamReader(stream))
                {
                    whichStep       = ERRORCODE.IMPORTSTREAM_COUNT;
                    // The total is fired before parsing begins, so progress events can be scaled
                    // against it.
                    this._maxRecords = CountRecords(count_stream, false);
                    FireRecordCount(_maxRecords);
                    stream.Seek(position, SeekOrigin.Begin);
    
                    whichStep   = ERRORCODE.IMPORTSTREAM_PARSE;
                    // Each call builds a new table from the current position, so after a monitored
                    // read _table holds only the rows read by that call.
                    _table      = ConvertData(Parse(parse_stream, this.UseHeader, ref curRow, ref curCol));
                    _lastPos    = stream.Position;
                }
            }
            catch (Exception e)
            {
                // Only a parse failure carries the row and 1-based column from curRow and curCol
                // in its message; the other stages pass an empty detail.
                FireImportError(    whichStep, 
                    (whichStep == ERRORCODE.IMPORTSTREAM_PARSE) ? 
                        string.Format(GlobalFunctions.AssemblyResourceManager.GetString("parseConvertError"), curRow, curCol) :
                        string.Empty,
                    e);

                throw new Exception(string.Empty, e);
            }
            return (Interrupted == false);
        }



        /// <summary>
        /// The record variable is passed by reference to GetNextRow, which advances it; the third
        /// constructor argument is false here but true in Parse. The only caller passes false for
        /// headers.
        /// </summary>
        private int CountRecords(StreamReader stream, bool headers)
        {
            int record = 0;

            TextFileStream dfStream;
            if (this.SeparatorPositions != null)
                dfStream = new FixedWidthFileStream(this, stream, false);
            else
                dfStream = new SVFileStream(this, stream, false);

            dfStream.GetNextRow(ref record, null);
            // An empty stream returns right after the first read.
            if (dfStream.IsEOS) return record;

            if (headers)
                dfStream.GetNextRow(ref record, null);

            while (!dfStream.IsEOS)
                dfStream.GetNextRow(ref record, null);

            return record;
        }



        /// <summary>
        /// Keeps _currentRecord as the running line number, so progress and error positions count
        /// skipped lines too.
        /// </summary>
        private DataTable Parse(StreamReader stream, bool headers, ref int curRow, ref int curCol)
        {
            ParseMap.Clear();
            _currentRecord                  = 0;
            
            DataTable table                 = new DataTable();
            int line                        = 0;

            // Skip the initial lines
            for (line = 0; line < this.SkipLines; line++)
            {
                // A SkipLines value larger than the file just stops skipping at the end of input.
                if (stream.Peek() >= 0)
                {
                    // Only skip a line if we have a string to skip
                    stream.ReadLine();
                    _currentRecord++;
                    // The null placeholder keeps ParseMap indexes in step with line numbers.
                    ParseMap.Add(null);
                    FireLoadProgress();
                }
            }
            
            TextFileStream dfStream;
            if (this.SeparatorPositions != null)
                dfStream = new FixedWidthFileStream(this, stream, true);
            else
                dfStream = new SVFileStream(this, stream, true);

            object[] parsedRow              = dfStream.GetNextRow(ref _currentRecord, _parseMap);
            // An empty stream yields a table with no columns.
            if (dfStream.IsEOS && parsedRow.Length == 0) return table;


            // May be first line contains the field names ?
            if (headers)
            {
                if (parsedRow.Length > 0)
                {
                    DataColumn[] colHeaders = new DataColumn[parsedRow.Length];
                    ArrayList aVariableNames = new ArrayList();
                    int j = 1;
                    for (int i = 0; i < parsedRow.Length; i++)
                    {
                        // A blank, DBNull or repeated name gets a generated one that is not yet
                        // taken. For example, the header A,,A keeps A, then the empty second cell
                        // and the duplicate third cell each take the next free
                        // FormatColumnName(j).
                        string aColumnName = Convert.IsDBNull(parsedRow[i]) ? null : (string)parsedRow[i];
                        if (aColumnName != null && aColumnName.Length>0 && aVariableNames.IndexOf(aColumnName)<0)
                        {
                            colHeaders[i] = new DataColumn(aColumnName);
                        }
                        else
                        {
                            do 
                            {
                                aColumnName = FormatColumnName(j++);
                            } while (aVariableNames.IndexOf(aColumnName)>=0);
                            colHeaders[i] = new DataColumn(aColumnName);
                        }
                        aVariableNames.Add(colHeaders[i].ColumnName);
                        GlobalFunctions.AddInitialProperties(colHeaders[i]);
                    }

                    table.Columns.AddRange(colHeaders);
                }
                // The header row is consumed, so the loop below starts at the first data row.
                parsedRow = dfStream.GetNextRow(ref _currentRecord, _parseMap);
            }


            // Keeps going while a row is still pending even after end of stream, so a final row
            // that is returned together with EOS is still added.
            while (!Interrupted && (!dfStream.IsEOS || (parsedRow.Length>0)))
            {
                if (parsedRow.Length != 0)
                {
                    ArrayList data = new ArrayList();
                    // Guarantee, that this row has the same columns as all previous ones
                    int dif = parsedRow.Length - table.Columns.Count;
                    if (dif>0) 
                    {
                        DataColumn[]  anExtraColHeaders    = new DataColumn[dif];
                        int colNo                           = GetAvailableColumnNo(0, table.Columns);
                        for (int i = 0; i < dif; i++)
                        {
                            anExtraColHeaders[i]    = new DataColumn(FormatColumnName(colNo++));
                            GlobalFunctions.AddInitialProperties(anExtraColHeaders[i]);

                            // Earlier rows' map entries get one null per new column; the last
                            // entry, the current row, is padded after the row is added.
                            for (int j = 0; j < ParseMap.Count-1; j++)
                            {
                                if (ParseMap[j] != null)
                                    ((ArrayList)ParseMap[j]).Add(null);
                            }
                        }
                        table.Columns.AddRange(anExtraColHeaders);
                    }


                    for (int i = 0; i < parsedRow.Length; i++)
                    {
                        // Recorded for every cell, so an error at the outer level can name where
                        // parsing stopped.
                        curRow  = _currentRecord;
                        curCol  = i + 1;
                        if (Convert.IsDBNull(parsedRow[i]))
                        {
                            data.Add(parsedRow[i]);
                            continue;
                        }

                        // Cells are stored as read; this block only decides the column's type, and
                        // ConvertData converts the values later.
                        int columnType  = Convert.ToInt32(table.Columns[i].ExtendedProperties[GlobalConstants.cszColumnType]);
                        bool tryDate    = (columnType == DATETIME_FIELD);

                        if (columnType == NUMERIC_FIELD)
                        {
                            try 
                            { 
                                // The result is discarded: the call only tests whether the cell
                                // parses under _locale. Precision keeps the largest digit count
                                // seen in the column.
                                Convert.ToSingle(parsedRow[i], _locale);
                                table.Columns[i].ExtendedProperties[Constants.cszColumnPrecision] = Math.Max(
                                                                                                        Convert.ToInt32(table.Columns[i].ExtendedProperties[Constants.cszColumnPrecision]),
                                                                                                        GlobalFunctions.GetPrecisionLength(parsedRow[i], _locale));
                            }
                            catch (Exception)
                            {
                                // Not a number: the column may hold dates
                                tryDate = true;
                            }
                        }

                        if (tryDate)
                        {
                            try
                            { 
                                DateTime aDate   = Convert.ToDateTime(parsedRow[i], _locale);

                                // A time-only string parses to today's date, so HasDate stays
                                // false while every value is a bare time.
                                bool hasDate   = Convert.ToBoolean(table.Columns[i].ExtendedProperties[Constants.cszColumnHasDate]) ||
                                                    (aDate.Date != System.DateTime.Now.Date);
                            
                                // Before a numeric column becomes a date column, every earlier row
                                // must also parse as a date, blank ones aside. If any of them fails, the shared
                                // catch below makes the column STRING instead.
                                if (Convert.ToInt32(table.Columns[i].ExtendedProperties[GlobalConstants.cszColumnType])==NUMERIC_FIELD)
                                {
                                    // change the type of the column from NUMERIC to DATETIME
                                    for (int j = 0; j<table.Rows.Count; j++)
                                    {
                                        // A blank cell holds no value to test.
                                        if (Convert.IsDBNull(table.Rows[j][i]))
                                            continue;
                                        aDate       = Convert.ToDateTime(table.Rows[j][i], _locale);
                                        hasDate     = (hasDate || (aDate.Date != System.DateTime.Now.Date));
                                    }
                                    table.Columns[i].ExtendedProperties[GlobalConstants.cszColumnType] = DATETIME_FIELD;
                                }
                                table.Columns[i].ExtendedProperties[Constants.cszColumnHasDate] = hasDate;
                            }
                            catch (Exception)
                            {
                                table.Columns[i].ExtendedProperties[GlobalConstants.cszColumnType] = STRING_FIELD;                            
                            }
                        }

                        data.Add(parsedRow[i]);
                    }
                    // A row shorter than the table leaves its remaining columns at their default
                    // values.
                    table.Rows.Add(data.ToArray());
                }

                if (!((parsedRow.Length == 0) && (dfStream.IsEOS) == true))
                {
                    // Pads the current row's map entry to the full column count; this is skipped
                    // for the closing empty read at end of stream.
                    while (((ArrayList)ParseMap[ParseMap.Count-1]).Count < table.Columns.Count)
                        ((ArrayList)ParseMap[ParseMap.Count - 1]).Add(null);
                }

                if (dfStream.IsEOS)
                    break;

                parsedRow = dfStream.GetNextRow(ref _currentRecord, _parseMap);
            }

            return table;
        }


        /// <summary>
        /// Reuses _currentRecord as the row index so FireConversionProgress reports rows converted.
        /// An interruption leaves the later rows unconverted.
        /// </summary>
        private DataTable ConvertData(DataTable tbl)
        {
            _currentRecord                  = 0;
            
            while ((Interrupted == false) && (_currentRecord<tbl.Rows.Count))
            {
                // Strings containing control data is considered binary
                for (int j = 0; !_isBinary && (j<tbl.Columns.Count); j++)
                {
                    // Column names are scanned only until binary content is found, after which the
                    // loop condition ends the scan.
                    _isBinary = (_isBinary || IsStringBinary(tbl.Columns[j].ColumnName));
                }

                for (int i = 0; i < tbl.Columns.Count; i++)
                {
                    if (!Convert.IsDBNull(tbl.Rows[_currentRecord][i])) 
                    {
                        switch (Convert.ToInt32(tbl.Columns[i].ExtendedProperties[GlobalConstants.cszColumnType]))
                        {
                            // This succeeds because Parse kept the column NUMERIC only while every
                            // value passed ToSingle with the same _locale.
                            case NUMERIC_FIELD:
                            {
                                tbl.Rows[_currentRecord][i]= Convert.ToSingle(tbl.Rows[_currentRecord][i], _locale);
                                break;
                            }
                            case DATETIME_FIELD:
                            {
                                tbl.Rows[_currentRecord][i] = Convert.ToDateTime(tbl.Rows[_currentRecord][i], _locale);
                                break;
                            }
                            case STRING_FIELD:
                            {
                                // Only string cells are scanned, since numeric and date cells
                                // already passed a typed parse.
                                _isBinary = (_isBinary || IsStringBinary(tbl.Rows[_currentRecord][i].ToString()));
                                break;
                            }
                        }
                    }
                }

            
                FireConversionProgress();
                _currentRecord++;
            }
            return tbl;
        }

        /// <summary>
        /// Tab, carriage return and line feed are control characters but also whitespace, so they
        /// do not count. A character such as U+0001 does, and the scan stops at the first one
        /// found.
        /// </summary>
        private bool IsStringBinary(string str)
        {
            bool binary             = false;
            for(int i = 0; !binary && i < str.Length; i++)
            {
                binary      = (binary || (Char.IsControl(str,i) && !Char.IsWhiteSpace(str, i)));
            }
            return binary;
        }




        /// <summary>
        /// Requires an earlier ImportData(string) to have set _filePath and _lastPos. Clearing
        /// _table drops the rows from that import, and the watcher is limited to this one file.
        /// </summary>
        public override void StartMonitor()
        {
            _table = null;
            OpenFile(_filePath);
            _watcher.Path                   = Path.GetDirectoryName(_filePath);
            _watcher.Filter                 = Path.GetFileName(_filePath);
            _watcher.EnableRaisingEvents    = true;
        }

        public override void StopMonitor()
        {
            _watcher.EnableRaisingEvents = false;
        }

        public override void ReadAndParseData()
        {
            // Serializes calls, so two signals in a row cannot run ImportData on the shared
            // _stream at the same time.
            lock(this)
            {
                ImportData(_stream);
            }
            
        }

        #endregion Public Methods
        #region Private Methods 
        /// <summary>
        /// Only signals DataEvent and does no reading on the watcher's thread.
        /// </summary>
        void File_Changed(object sender, System.IO.FileSystemEventArgs e)
        {
            DataEvent.Set();
        }
        #endregion
    }
    #endregion

}
