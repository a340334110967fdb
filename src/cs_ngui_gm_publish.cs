/*
 * Drives a GM panel that pairs a command line with a scrolling log label. Clicks reach
 * V_OnNguiWndEvent, which routes them by the sending GameObject. The command button hands the
 * input text to executeStrCommand, which forwards commands starting with '/' to the network sender
 * and echoes them into the log. printPublishLog and outputWaterResult are public entry points that
 * append text to the same label, and outputWaterResult also opens the panel. The label text and
 * the two record strings are shared state that checkClearData empties together, and V_Create must
 * run before any handler because every handler uses the fields it binds.
 */
using UnityEngine;

/// <summary>
/// Class that represents 'cs_ngui_gm_publish'.
/// </summary>
public class cs_ngui_gm_publish : cs_ngui_base{
	private GameObject _button_x, _background;

	// open publish log
	private GameObject _GM_cmd, _GM_publishLog;
	private UILabel _label_log_content;
	private GameObject _button_printToWeb, _button_gridData, _button_clear, _button_bottom;
	private UIScrollBar _uiScrollBar;

	// execute server side command
	private GameObject _button_cmd_enter;
	private UILabel _label_cmd;
	private UIPopupList _popup_list;

	// Water data(CModelPublishLog.)
	private string _str_Water_record = string.Empty;
	/// <summary>
	/// _str_log_record holds the raw text of every non-empty printPublishLog call, joined with no
	/// separator. _str_Water_record above holds the data from each outputWaterResult call, each
	/// piece followed by '*'.
	/// </summary>
	private string _str_log_record = string.Empty;
	
	public cs_ngui_gm_publish() : base(true, false, null){
		this._prefabName = "GM_Publish/panel_publish_log_menu";
		this._pixelPerfect = false;
	}

	protected override void V_Create(){
		// map ui object.
		this._button_x = bindGameObject("button_x");
		this._background = bindGameObject("background");
		this._GM_cmd = bindGameObject("GM_cmd");
		this._button_cmd_enter = bindGameObject("GM_cmd/button_cmd");
		this._label_cmd = bindLabel("GM_cmd/cmd/Label_cmd");
		this._popup_list	= bindGameObject("GM_cmd/cmd").GetComponent<UIPopupList>();

		this._GM_publishLog = bindGameObject("GM_publishLog");
		this._label_log_content = bindLabel("GM_publishLog/obj_scroll_view/data_content");
		this._uiScrollBar = bindGameObject("GM_publishLog/obj_scroll_bar").GetComponent<UIScrollBar>();
		this._button_printToWeb = bindGameObject("GM_publishLog/button_printToWeb");
		this._button_gridData = bindGameObject("GM_publishLog/button_gridData");
		this._button_clear = bindGameObject("GM_publishLog/button_clear");
		this._button_bottom = bindGameObject("GM_publishLog/button_bottom");

		// The web and grid buttons start hidden, and outputWaterResult shows the grid button
		// later.
		this._button_printToWeb.SetActive(false);
		this._button_gridData.SetActive(false);

		// The panel starts closed. outputWaterResult reopens it through enablePanel(true).
		this.enablePanel(false);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e){
		if (e.evnetType == NguiEventType.onClick) {
			// The command check does not end the routing: each click is still tested against every
			// other button after it.
			if(this._GM_cmd.activeSelf)
				this.checkCmdEvent(e);

			if( e.fromGameObj.Equals(this._button_x)){
				this.enablePanel(false);
			}

			if(e.fromGameObj.Equals(this._button_printToWeb)){
				this.checkOpenDialog(e);
			}

			if(e.fromGameObj.Equals(this._button_gridData)){
				this.checkOpenGridData(e);
			}

			if(e.fromGameObj.Equals(this._button_clear)){
				this.checkClearData(e);
			}

			if(e.fromGameObj.Equals(this._button_bottom)){
				this.checkToBottom(e);
			}
		}
		// Returns true for every event, whether or not it is a click.
		return true;
	}

	/// <summary>
	/// The log buttons are bound under GM_publishLog, so they appear and disappear with that root.
	/// </summary>
	public void enablePanel(bool isPanelOpen){
		this._GM_cmd.SetActive(isPanelOpen);
		this._background.SetActive(isPanelOpen);
		this._GM_publishLog.SetActive(isPanelOpen);        
		this._button_x.SetActive(isPanelOpen);
	}

	private void checkOpenDialog(aNguiEvent e){

	}

	private void checkOpenGridData(aNguiEvent e){

	}

	private void checkToBottom(aNguiEvent e){
		// NGUI scroll bar values run from 0 to 1, so 1 scrolls the log to its last line.
		this._uiScrollBar.value = 1;
	}

    private void checkCmdEvent(aNguiEvent e){
        if( e.fromGameObj.Equals(this._button_cmd_enter)){
            string command = this._label_cmd.text;
            // The input is cleared before the command runs, so the typed text is gone even when
            // the command is rejected.
            this._label_cmd.text = string.Empty;
			this.executeStrCommand(command);
        }
    }

    private void checkClearData(aNguiEvent e){
        // clear _str_log_record data
        this._str_log_record = string.Empty;

        // clear _str_Water_record data
        this._str_Water_record = string.Empty;

        // clear data_content
        this._label_log_content.text = string.Empty;
    }

   // print water data(CModelPublishLog.)
    public void outputWaterResult(int type, string data, string note){
        this.enablePanel(true);
        this._button_gridData.SetActive(true);

        // Every call records the data, whatever its type, but only type 2 writes anything to the
        // label.
        this._str_Water_record = this._str_Water_record + data + "*";
        switch(type){
            case(2):{
				char[] delimiter = new char[] {'_'};
            	// Example: data "a__b" with note "ok" splits into "a" and "b", with the empty
            	// piece dropped. This appends "Data 1 : a", "Data 2 : b", "Server Note : ok" and
            	// then two blank lines.
            	string[] data_array = data.Split(delimiter, System.StringSplitOptions.RemoveEmptyEntries);
                int count = 0;
                foreach(string data_string in data_array) {
                    count ++;
				    this._label_log_content.text = this._label_log_content.text + "Data " + count.ToString() + " : " + data_string + "\n";
                }
                this._label_log_content.text = this._label_log_content.text + "Server Note : " + note + "\n";
			    this._label_log_content.text += "\n\n";
            break;}
        }

    }

	public void printPublishLog(string data){
		if(string.IsNullOrEmpty(data))
            return;

		// The label gets the space-aligned text as one line, while the log record keeps the raw
		// tab text.
		this._label_log_content.text = this._label_log_content.text + this.convertTabToSpace(data) + "\n";
		// Unlike the label, the record gets no newline, so consecutive calls run together.
		this._str_log_record += data;
		// Each new line scrolls the view to the bottom so that the latest entry is visible.
		this._uiScrollBar.value = 1;
	}
	
	protected override void V_Destroy(){
	}

    public void executeStrCommand(string command){
        if(string.IsNullOrEmpty(command))
            return;

        // The command needs at least three characters and a leading '/'. For example, "/ab" sends
        // "ab", while "/a" or "help" only append the fixed error line.
        if(command.Length > 2 && command[0].Equals('/')){
            string subString = command.Substring(1);
            cs_net_sender.getInstance.sendStrCommand(subString);
            this._label_log_content.text = this._label_log_content.text + "exec > " + subString + "\n";
        }
        else
            this._label_log_content.text += "外版不提供內版使用的GM指令 or 指令輸入有誤" + "\n";
    }

	// \t -> space
	public string convertTabToSpace(string data){
		// Text without tabs is returned unchanged, with no padding at all.
		if( data.IndexOf("\t") == -1 ) return data; // if not found, return data.
		// Each tab-separated field is left-padded with spaces so that it ends at column 12,
		// counting bytes and not characters: "abc" gets 9 spaces, and a field whose byte count is
		// over 12 gets a single space in place of its tab.
		const int PRINT_LOG_LEFT_ALIGN_SIZE = 12;
		string resultToPrint = string.Empty;

		// data word length calculated by byte count of the default encoding
		string[] strSplit = data.Split(new[]{'\t'}, System.StringSplitOptions.RemoveEmptyEntries);
		foreach(string data_each in strSplit){
			string data_parsing = data_each;
			int calculatedLength = 0;
			// if "\n" is found, align to line height.
			int line_height = data_parsing.IndexOf("\n");
			if(line_height != -1){
				resultToPrint += data_parsing.Substring(0, line_height+1);
				data_parsing = data_each.Substring(line_height+1,data_parsing.Length-line_height-1);
			}
			calculatedLength = countWordByte(data_parsing);
			// if not found, align only '\t'
			if((PRINT_LOG_LEFT_ALIGN_SIZE-calculatedLength)<0)
				resultToPrint += " ";
			else{
				for(int a=0; a<PRINT_LOG_LEFT_ALIGN_SIZE-calculatedLength; a++)
					resultToPrint += " ";
			}
			resultToPrint += data_parsing;
		}

		return resultToPrint;
	}

	private int countWordByte(string countWord){
		int resultByte = 0;
		// Each character is encoded on its own with Encoding.Default, so a character's width here
		// is its byte length under the running platform's default encoding.
		for(int a=0; a<countWord.Length ; a++)
			resultByte += System.Text.Encoding.Default.GetBytes(countWord.Substring(a,1)).Length;
		return resultByte;
	}
	
}
