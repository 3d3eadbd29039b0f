/*
 * Downloads a gzip-compressed schematic, pulls its Width, Length, Height and Blocks data out of
 * the decompressed bytes, and writes those blocks into a copy of the world chosen in the map
 * dropdown. The chosen world directory is first copied to a randomly named backup folder. The
 * copy's levelname.txt and level.dat get a new name with a timestamp, and its last-played value is
 * set to now. Blocks are then sent to CRBinding.leveldbIosPlugin one 16x16x16 section at a time,
 * while a progress bar is updated. Every stage checks the shared isSchematicInstallationCanceled
 * flag, and the failure exits report through schematicInstallFinished(false).
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;




//------------------------------------------------------------
public partial class menu : MonoBehaviour, IStoreListener{

	/// <summary>
	/// Coroutine that runs only while isSchematicInstallationCanceled is false when it starts.
	/// Every path through the loop body either leaves with yield break or sets the flag to true at
	/// the end, so the while loop makes at most one pass.
	/// </summary>
	IEnumerator shematicsLoad(){
		Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-0.1 ..." );
		Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-0.2, schematicsSelected==>" + schematicsSelected );

		while (!isSchematicInstallationCanceled) {

			Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-1, schematicsSelected==>" + schematicsSelected );
			Debug.LogError ( " //==>inside IEnumerator shematicsLoad(){...-3, schematicsSelected-1==>" + schematicsSelected );
			// Fetches the file named by schematicsSelected plus the .schematic extension; the
			// yield suspends the coroutine until the request completes.
			WWW www = new WWW("http://www.schematics-host.example/schematics/"+schematicsSelected+".schematic");
			yield return www;
			Debug.LogError ( " //==>inside IEnumerator shematicsLoad(){...-3, schematicsSelected-2==>, AFTER lzma.doDecompress7zip(, www downloaded!!! " );

			// On a network error the request is released and failure is reported. The cancel flag
			// is set so callers see the install as ended.
			if (www.error != null) {
				UnityEngine.Debug.Log(www.error);
				www.Dispose();
				schematicInstallFinished (false);
				isSchematicInstallationCanceled = true;
				yield break;
			}

			Debug.LogError ( " //==>LOOK to the MEMORY==>inside IEnumerator shematicsLoad(){, BEFORE-0,yield return new WaitForSeconds(7);==>//one thing==>2017-01-27_01_memory_kullanimi_cok_artti_line_by_line_sleep_yapiyoruz" );
			// The downloaded bytes are copied out, and the request and its reference are dropped
			// before GC.Collect. This lets the download buffer be reclaimed before the larger
			// decompressed array is allocated.
			byte[] bytes = www.bytes;
			Debug.LogError ( " //==>LOOK to the MEMORY==>inside IEnumerator shematicsLoad(){, ......... BEFORE-0.05 .......,yield return new WaitForSeconds(7);==>//one thing==>2017-01-27_01_memory_kullanimi_cok_artti_line_by_line_sleep_yapiyoruz" );
			www.Dispose();
			www = null;
			GC.Collect ();
			// The value from gzipUncompressedSize sizes schematicNbt exactly, and unGzip fills
			// that buffer in place.
			int decompressed_LenTemp = gzipUncompressedSize (bytes); 
			schematicNbt = new byte[decompressed_LenTemp];
			GC.Collect ();

			// A result above zero counts as success; zero or a negative value reports failure and
			// stops.
			int decompress_gzip_result = lzip.unGzip (bytes, schematicNbt, true, true); 

			bytes = null;
			GC.Collect ();

			var pathFileWrite = Application.persistentDataPath+"/"+schematicsSelected;
			if (decompress_gzip_result > 0) Debug.LogError("gzip decompression: success " + decompress_gzip_result + ", pathFileWrite==>" + pathFileWrite);
			else {
				Debug.LogError("gzip decompression error: " + decompress_gzip_result);
				schematicInstallFinished (false);
				isSchematicInstallationCanceled = true;
				yield break;
			}
			GC.Collect ();



			Debug.LogError ( " //==>inside IEnumerator shematicsLoad(){...-3, schematicsSelected-3==>, AFTER lzma.doDecompress7zip( " + Application.persistentDataPath + "/games/com.mojang/minecraftWorlds/0001.7z, " + Application.persistentDataPath + "/games/com.mojang/minecraftWorlds/" );

			Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-4, schematics file loaded..." );
			Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-5, schematicNbt.Length==>" + schematicNbt.Length );


			Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-6, schematicNbt[ 0 ]==>" + schematicNbt [0] );
			Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-6, schematicNbt[ 1 ]==>" + schematicNbt [1] );
			Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-6, schematicNbt[ 2 ]==>" + schematicNbt [2] );
			Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-6, schematicNbt[ 15 ]==>" + schematicNbt [15]  );
			Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-6, schematicNbt[ 16 ]==>" + schematicNbt [16] );
			Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-6, schematicNbt[ 17 ]==>" + schematicNbt [17] );
			Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-6, schematicNbt[ 18 ]==>" + schematicNbt [18]  );
			Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-6, schematicNbt[ 19 ]==>" + schematicNbt [19]  );
			Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-6, schematicNbt[ 20 ]==>" + schematicNbt [20]  );



			//	5096: W i d t h(05)(00)(65)(01)(48)e i g h t(00)(09)(00)(4C)e n g t h(00)(20)(00)(59)B l o c k s(54)(80)(00)(00)(00)
			//	P W[095]W i d t h(05)(00)[0.1](65)(01)[2.4]H e i g h t(00)[1.6](09)(00)[1.8]L e n g t h(00)[2.4](20)(00)[1.6]B l o c k s(54)(80)(00)(00)(00)


			var wtemp = new byte[]{(byte)'W',(byte)'i',(byte)'d',(byte)'t',(byte)'h'};
			// findBytes returns the index of the first match of the tag name in the NBT data, or
			// -1; the dimensions are located by name search, not by walking the NBT structure.
			var posWidth = findBytes(wtemp, schematicNbt);
			
			Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-7, posWidth==>" + posWidth );
			
			// A missing Width tag quits the application rather than reporting through
			// schematicInstallFinished.
			if (posWidth == -1) {
				Application.Quit ();
				yield break;
			}
			
			
			// Reads the two bytes right after the name as a big-endian 16-bit value. For example,
			// bytes 0x01 0x00 give 256*1 + 0 = 256.
			var width = 256 * schematicNbt [posWidth + wtemp.Length] + schematicNbt [posWidth + wtemp.Length + 1];
			
			Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-6, width==>" + width );
			
			
			var ltemp = new byte[]{(byte)'L',(byte)'e',(byte)'n',(byte)'g',(byte)'t',(byte)'h'};
			var posfindLength = findBytes(ltemp, schematicNbt);
			
			Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-7, posfindLength==>" + posfindLength );
			
			if (posfindLength == -1) {
				Application.Quit ();
				yield break;
			}
			
			// Length is decoded the same way as width, from the two bytes following its tag name.
			var length = 256 * schematicNbt [posfindLength + ltemp.Length] + schematicNbt [posfindLength + ltemp.Length + 1];
			
			Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-6, length==>" + length );
			
			
			var htemp = new byte[]{(byte)'H',(byte)'e',(byte)'i',(byte)'g',(byte)'h',(byte)'t'};
			var posHeight = findBytes(htemp, schematicNbt);
			
			Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-7, posHeight==>" + posHeight );
			
			if (posHeight == -1) {
				Application.Quit ();
				yield break;
			}

			// Height is decoded the same way, big-endian from the two bytes after the name.
			var height = 256 * schematicNbt [posHeight + htemp.Length] + schematicNbt [posHeight + htemp.Length + 1];
			
			Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-6, height==>" + height );
			
			
			var blocksTemp = new byte[]{
				(byte)'B',(byte)'l',(byte)'o',(byte)'c',(byte)'k',(byte)'s'};
			var posBlocks = findBytes(blocksTemp, schematicNbt);


			Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-7, posBlocks==>" + posBlocks );
			
			
			// Block data starts after the name and four further bytes, which are skipped. With
			// posBlocks 100 this gives 100 + 6 + 4 = 110.
			var posBlocksStart = posBlocks + blocksTemp.Length + 4;
			
			
			
			Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-7, posBlocksStart==>" + posBlocksStart );
			
			
			
			var posBlocksLength = width * height * length;
			


			Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-7, posBlocksLength==>" + posBlocksLength );

			// The product is taken in long so large dimensions cannot overflow int. The data is
			// rejected if Blocks was not found or if fewer than width*height*length bytes remain
			// after posBlocksStart, so the reads in the section loop below stay inside
			// schematicNbt.
			long blockCount = (long)width * height * length;
			if (posBlocks == -1 || blockCount > schematicNbt.Length - posBlocksStart) {
				Debug.LogError ( " //==>inside IEnumerator shematicsLoad(){...-7, schematic block data does not match its dimensions, schematicNbt.Length==>" + schematicNbt.Length );
				schematicInstallFinished (false);
				isSchematicInstallationCanceled = true;
				yield break;
			}
			

			// The dropdown comes from this menu's own dialog by default. If an object tagged
			// gameObjMenuCs exists, that object's menu dialog is used instead.
			UnityEngine.UI.Dropdown tempDropdown = mapSubmitDialog.GetComponentInChildren<UnityEngine.UI.Dropdown>();

			gameObjMenuCs = GameObject.FindGameObjectWithTag("gameObjMenuCs");
			if (gameObjMenuCs) {
				tempDropdown = gameObjMenuCs.GetComponent<menu>().mapSubmitDialog.GetComponentInChildren<UnityEngine.UI.Dropdown>();
			}



			var path = globalPath;

			Debug.LogWarning ( " //==>inside IEnumerator shematicsLoad(){...-7-2, path==>" + path );

			var dirSelectedMap = mapDirectoriesDropDown [tempDropdown.value];  


			// Dropdown index 0 is treated as "no world chosen". Only a non-empty directory at a
			// positive index leads to the backup and the block writes.
			if (dirSelectedMap != string.Empty && tempDropdown.value > 0) {
				
				backupSourceDirPath = mapDirectoriesDropDown [tempDropdown.value];
				
				var backupLevelNameTxt = dirSelectedMap+"/levelname.txt";
				Debug.LogError ( "==>//one thing==>2017-01-23_03_MCPE world/map leri backup yap==>MAX 30 chars==>sondan iki-uc karakteri _1, _11 diye, backupLevelNameTxt==>" + backupLevelNameTxt );
				
				if (File.Exists (backupLevelNameTxt)) {
					
					Debug.LogError ( "==>inside if (System.IO.File.Exists (backupLevelNameTxt)) { ...");
					
					// Builds a 12-character folder name by picking each character at random from
					// the fixed character set.
					backupDirectoryName = string.Empty;
					for (var i = 0; i < (4 + 8); i++) backupDirectoryName += "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPRSTUVYZ0123456789-=" [UnityEngine.Random.Range (0, "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPRSTUVYZ0123456789-=".Length)];
					
					
					Debug.LogError ( "==>//one thing==>2017-01-23_03_MCPE world/map leri backup yap==>MAX 30 chars==>sondan iki-uc karakteri _1, _11 diye rename et!!!, backupDirectoryName==>" + backupDirectoryName );
					
					// The backup path is globalPath plus the random name and a trailing slash; it
					// is the folder that receives the schematic blocks.
					backupDirectoryPath = path+backupDirectoryName+"/";
					
					
					Debug.LogError ( "==>//one thing==>2017-01-23_03_MCPE world/map leri backup yap==>MAX 30 chars==>sondan iki-uc karakteri _1, _11 diye rename et!!!, backupDirectoryPath==>" + backupDirectoryPath );
					
					levelName30Char = File.ReadAllText (backupLevelNameTxt);


					Debug.LogWarning ( "=================================================================>inside public void buttonMceditorMapSubmit(){, DirectoryCopy (backupSourceDirPath, path + backupDirectoryName, true); backupSourceDirPath==>" + backupSourceDirPath + ", path + backupDirectoryName==>" + path + backupDirectoryName );
					DirectoryCopy (backupSourceDirPath, backupDirectoryPath, true, true);
					
					
					var tempBackupMapNameText = levelName30Char;
					
					// The copied world's display name is cut to 14 characters before a "yyyy-MM-dd
					// hh-mm" stamp is appended. A 20-character name therefore becomes 14 + 16 = 30
					// characters.
					if (tempBackupMapNameText.Length > 14)
						tempBackupMapNameText = tempBackupMapNameText.Remove (14, tempBackupMapNameText.Length - 14);
					
					tempBackupMapNameText = tempBackupMapNameText + DateTime.Now.ToString ("yyyy-MM-dd hh-mm");
					
					Debug.LogError ( "==>//one thing==>2017-01-23_03_MCPE world/map leri backup yap==>MAX 30 chars==>sondan iki-uc karakteri _1, _11 diye rename et!!!, backupMapNameText==>" + tempBackupMapNameText );
					
					if (File.Exists (backupDirectoryPath+"/levelname.txt")) {
						File.Delete (backupDirectoryPath+"/levelname.txt");
					}
					File.WriteAllText (backupDirectoryPath+"/levelname.txt",tempBackupMapNameText);
					
					
					var levelDatText = File.ReadAllText (dirSelectedMap+"/level.dat");
					byte[] levelDat = System.Text.Encoding.UTF8.GetBytes (levelDatText);
					
					Debug.LogError ( "==>//one thing==>2017-01-24_02_evelname.txt tek basina yetmiyor==>level.dat da LevelName pos + LevelName.Lenght + levelNameText.Lenght, dirSelectedMap==>" + dirSelectedMap);
					
					
					Debug.LogError ( "==>//one thing==>2017-01-24_02_evelname.txt tek basina yetmiyor==>level.dat da LevelName pos + LevelName.Lenght + levelNameText.Lenght, levelDat.Lenght==>" + levelDat.Length);
					
					
					// Open the stream and read it back.    
					
					byte[] chunkReadTemp;
					
					// Reads the whole original level.dat into chunkReadTemp in a single ReadBytes
					// call sized by the stream length.
					using (FileStream fs = new FileStream (dirSelectedMap+"/level.dat", FileMode.Open, FileAccess.Read)) {
						using (BinaryReader br = new BinaryReader (fs,new ASCIIEncoding())) {
							
							
							byte[] bufferTemp = br.ReadBytes ((int)fs.Length);
							
							
							Debug.LogError ( "==>//one thing==>2017-01-24_02_evelname.txt tek basina yetmiyor==>level.dat da LevelName pos + LevelName.Lenght + levelNameText.Lenght, chunkReadTemp.Length==>" + bufferTemp.Length);
							
							chunkReadTemp = bufferTemp;
							while (bufferTemp.Length > 0) {
								bufferTemp = br.ReadBytes (1024 * 8);
							}
						}
					}
					
					
					var levelNameTemp = new byte[]{(byte)'L',(byte)'e',(byte)'v',(byte)'e',(byte)'l',(byte)'N',(byte)'a',(byte)'m',(byte)'e'};
					var posLevelName = findBytes(levelNameTemp, chunkReadTemp);
					
					Debug.LogError ( "==>//one thing==>2017-01-24_02_evelname.txt tek basina yetmiyor==>level.dat da LevelName pos + LevelName.Lenght + levelNameText.Lenght, posLevelName==>" + posLevelName);
					
					// The name length stored after LevelName is read little-endian, low byte
					// first, unlike the schematic dimensions. For example, bytes 0x0A 0x00 give
					// 10.
					var levelNameLenght = chunkReadTemp[posLevelName + levelNameTemp.Length] + 256 * chunkReadTemp [posLevelName + levelNameTemp.Length + 1];
					
					Debug.LogError ( "==>//one thing==>2017-01-24_02_evelname.txt tek basina yetmiyor==>level.dat da LevelName pos + LevelName.Lenght + levelNameText.Lenght, levelNameLenght==>" + levelNameLenght);
					
					
					// Copies the current name out of level.dat; the text begins two bytes past the
					// tag name, after the length field.
					byte[] chunkCurrentLevelName = new byte[levelNameLenght];
					for (var i = 0; i < levelNameLenght; i++) {
						chunkCurrentLevelName [i] = chunkReadTemp [i + posLevelName + levelNameTemp.Length + 2];
					}
					
					
					
					currentLevelName = System.Text.Encoding.UTF8.GetString (chunkCurrentLevelName);
					
					
					Debug.LogError ( "==>//one thing==>2017-01-24_02_evelname.txt tek basina yetmiyor==>level.dat da LevelName pos + LevelName.Lenght + levelNameText.Lenght, currentLevelName==>" + currentLevelName);
					
					
					if (currentLevelName.Length > 14) currentLevelName = currentLevelName.Remove (14, currentLevelName.Length - 14);
					
					
					
					// The new name is at most 14 characters of the old name plus a 16-character
					// "yyyy-MM-dd HH-mm" stamp, so at most 30 characters.
					newLevelName = currentLevelName + DateTime.Now.ToString ("yyyy-MM-dd HH-mm");
					
					// levelDat2 refers to the same array as chunkReadTemp, so an equal-length
					// rename edits the bytes read from the file directly.
					byte[] levelDat2 = chunkReadTemp; 
					
					Debug.LogError ( "==>//one thing==>2017-01-24_02_evelname.txt tek basina yetmiyor==>level.dat da LevelName pos + LevelName.Lenght + levelNameText.Lenght, newLevelName==>" + newLevelName);
					
					byte[] newLevelName_bytes = System.Text.Encoding.ASCII.GetBytes (newLevelName);
					
					// If the lengths match, the name bytes are overwritten in place and nothing
					// else moves.
					if (newLevelName.Length == levelNameLenght) {
						
						for (var i = 0; i < newLevelName_bytes.Length; i++) {
							levelDat2 [i + posLevelName + levelNameTemp.Length + 2] = newLevelName_bytes [i];
						}
					} else {
						
						// startLevelNameLenghtVal is the offset of the two-byte length field, and
						// endLevelNameTextVal is the first byte after the old name text.
						var startLevelNameLenghtVal = posLevelName + levelNameTemp.Length;
						var endLevelNameTextVal = posLevelName + levelNameTemp.Length + 2 + levelNameLenght;
						
						// A new array is sized by the length difference. Growing a 10-byte name to
						// 26 bytes adds 16 bytes, and each byte after the old name moves 16 places
						// later.
						byte[] levelDatModded = new byte[chunkReadTemp.Length + newLevelName.Length - levelNameLenght];
						
						for (var i = 0; i < startLevelNameLenghtVal; i++) {
							levelDatModded [i] = chunkReadTemp [i];
						}
						
						for (var i = 0; i < newLevelName.Length; i++) {
							levelDatModded [startLevelNameLenghtVal + 2 + i] = newLevelName_bytes [i];
						}
						
						// Copies everything after the old name into the new array, shifted by the
						// same length difference.
						for (var i = endLevelNameTextVal; i < chunkReadTemp.Length; i++) {
							levelDatModded [i + newLevelName.Length - levelNameLenght] = chunkReadTemp [i];
						}
						
						
						// Writes the high byte of the new name length into the second byte of the
						// field, matching the little-endian layout read above.
						levelDatModded [startLevelNameLenghtVal + 1] = (byte)(newLevelName.Length / 256);
						levelDatModded [startLevelNameLenghtVal] = (byte)(newLevelName.Length - levelDatModded [startLevelNameLenghtVal + 2] * 256);
						
						levelDat2 = levelDatModded;
					}
					
					
					// sadece 4 byte lik time tick degerini buluyorum...
					
					var lastPlayedTemp = new byte[]{76,97,115,116,80,108,97,121,101,100};
					// Finds the lastPlayedTemp tag in the possibly resized level.dat, so its
					// offset reflects any shift made by the rename.
					var posLastPlayed = findBytes(lastPlayedTemp, levelDat2);
					
					Debug.LogError ( "==>//one thing==> posLastPlayed==>2017-02-14_02_schematic_eklenen_map-world_en_ustte_ciksin, posLastPlayed==>" + posLastPlayed);
					
					
					DateTime myDate = DateTime.UtcNow;
					
					TimeSpan elapsedTime = myDate.Subtract(new DateTime(1970, 1, 1));
					// Seconds since the Unix epoch in UTC, cast to int.
					int total_seconds = (int)elapsedTime.TotalSeconds;
					
					Console.WriteLine(total_seconds);
					
					byte[] timeBytes = new byte[4];
					
					// Splits the seconds into little-endian bytes. For example, 0x12345678 becomes
					// 78 56 34 12.
					timeBytes[0] = (byte) total_seconds;
					timeBytes[1] = (byte) ((total_seconds >> 8) & 0xFF);
					timeBytes[2] = (byte) ((total_seconds >> 16) & 0xFF);
					timeBytes[3] = (byte) ((total_seconds >> 24) & 0xFF);
					
					
					// Overwrites the four bytes that directly follow the tag name with the
					// timestamp.
					levelDat2 [posLastPlayed + lastPlayedTemp.Length + 0] = timeBytes [0];
					levelDat2 [posLastPlayed + lastPlayedTemp.Length + 0 +1] = timeBytes [1];
					levelDat2 [posLastPlayed + lastPlayedTemp.Length + 0 +2] = timeBytes [2];
					levelDat2 [posLastPlayed + lastPlayedTemp.Length + 0 +3] = timeBytes [3];
					
					
					if (File.Exists(backupDirectoryPath+"/level_old.dat")) {
						File.Delete(backupDirectoryPath+"/level_old.dat");
					}
					
					
					// The copied level.dat is moved aside first, so the CreateNew below does not
					// meet an existing file. Any older level_old.dat is deleted just above so the
					// move can succeed.
					File.Move (backupDirectoryPath+"/level.dat",backupDirectoryPath+"/level_old.dat");
					
					
					// Writes the edited level.dat into the backup folder byte by byte.
					using (FileStream fs2 = new FileStream (backupDirectoryPath+"/level.dat", FileMode.CreateNew)) {
						using (BinaryWriter bw2 = new BinaryWriter (fs2)) {
							for (var i = 0; i < levelDat2.Length; i++) {
								bw2.Write (levelDat2 [i]);
							}
						}
						
					}
					
				} else {
					// Without levelname.txt in the chosen world, the install is reported as failed
					// and no blocks are written.
					Debug.LogError ( "//==>inside ELSE if (System.IO.File.Exists (backupLevelNameTxt)) {==>NOT EXiTS!!!");
					schematicInstallFinished (false);
					isSchematicInstallationCanceled = true;
					yield break;
				}

				Debug.LogWarning ( " //==>inside buttonMceditorMapSubmit(){ ...-4 ..." );


				var schematicBlocks = new int[width * length * height];
				Debug.LogWarning ( "//removed==>wating 7 seconds!!!. " + schematicBlocks.Length + ", " + schematicNbt.Length + ", " + length + ", " + width + ", " + height );
				byte[] schematicBytes = schematicNbt;
				Debug.LogWarning ( "//removed==>wating 7 seconds!!!. " + schematicBlocks.Length + ", " + schematicNbt.Length );


				Debug.LogWarning ( "==>in unity, just BEFORE tempPos = CRBinding.leveldbReturnLocalPlayerPos();-5" );
				Debug.LogError ( "==>in unity, just BEFORE tempPos = CRBinding.leveldbReturnLocalPlayerPos();-7" );
				// Reads the player position from the original world's db folder. Elements 0, 1 and
				// 2 are used below as X, Z and Y.
				int[] tempPos = CRBinding.leveldbReturnLocalPlayerPos (mapDirectoriesDropDown [tempDropdown.value] + "/db");
				Debug.LogWarning ( "==>in unity, just AFTER tempPos = CRBinding.leveldbReturnLocalPlayerPos();-3" );
				Debug.LogError ( "==>in unity, just AFTER tempPos = CRBinding.leveldbReturnLocalPlayerPos();-4" );

				int chunkX = 0;
				int chunkZ = 0;
				int chunkY = 0;

				// When isLocationIAPurchased is set, each axis takes the value typed in its input
				// field if it parses, and otherwise falls back to the player position. Every
				// coordinate is divided by 16 to turn it into a chunk index; integer division
				// truncates, so 100 gives 6 and -20 gives -1.
				if (isLocationIAPurchased) {
					UnityEngine.UI.InputField tempInputPosX = GameObject.Find ("inputFieldPosX").GetComponentInChildren<UnityEngine.UI.InputField> ();
					if (tempInputPosX) {
						Debug.LogWarning ( "==>in unity, just AFTER tempPos = CRBinding.leveldbReturnLocalPlayerPos();-7, tempInputPosX.text==>" + tempInputPosX.text );
						if (int.TryParse (tempInputPosX.text, out chunkX)) {
							chunkX /= 16;
						} else {
							chunkX = tempPos [0] / 16;
						}
					} else {
						chunkX = tempPos [0] / 16;
					}

					UnityEngine.UI.InputField tempInputPosZ = GameObject.Find ("inputFieldPosZ").GetComponentInChildren<UnityEngine.UI.InputField> ();
					if (tempInputPosZ) {
						Debug.LogWarning ( "==>in unity, just AFTER tempPos = CRBinding.leveldbReturnLocalPlayerPos();-7, tempInputPosZ.text==>" + tempInputPosZ.text );
						if (int.TryParse (tempInputPosZ.text, out chunkZ)) {
							chunkZ /= 16;
						} else {
							chunkZ = tempPos [1] / 16;
						}
					} else {
						chunkZ = tempPos [1] / 16;
					}

					UnityEngine.UI.InputField tempInputPosY = GameObject.Find ("inputFieldPosY").GetComponentInChildren<UnityEngine.UI.InputField> ();
					if (tempInputPosY) {
						Debug.LogWarning ( "==>in unity, just AFTER tempPos = CRBinding.leveldbReturnLocalPlayerPos();-7, tempInputPosY.text==>" + tempInputPosY.text );
						if (int.TryParse (tempInputPosY.text, out chunkY)) {
							chunkY /= 16;
						} else {
							chunkY = tempPos [2] / 16;
						}
					} else {
						chunkY = tempPos [2] / 16;
					}
				} else {
					// Without the purchase, only the player position is used, and
					// worldLocationSetValues is called.
					chunkX = tempPos [0] / 16;
					chunkZ = tempPos [1] / 16;
					chunkY = tempPos [2] / 16;
					worldLocationSetValues ();
				}

				Debug.LogError ( "==>chunkX==>" + chunkX + ", chunkZ==>" + chunkZ + ", chunkY==>" + chunkY );

				GC.Collect ();

				var totalBlocks = length * width * height;

				// If the progress objects are not already cached, the result panel is found and
				// shown, the fill objects are looked up, and schematicInstalling is called.
				if (!FillingObject_1 || !FillingObject_1_text) {
					if (!mapInstall) {
						mapInstall = GameObject.Find ("panelInstallResultsSchematic");
					}
					mapInstall.SetActive (true);
					FillingObject_1 = GameObject.Find ("FillingObject_1");
					FillingObject_1_text = GameObject.Find ("FillingObject_1_text");
					schematicInstalling ();
				}

				UnityEngine.UI.Image fillImage = FillingObject_1.GetComponent<UnityEngine.UI.Image> ();
				UnityEngine.UI.Text fillText = FillingObject_1.GetComponentInChildren<UnityEngine.UI.Text> ();


				// Steps through the schematic in 16-block sections. The outer variable runs over
				// width, the middle over length and the inner over height, and each section
				// becomes one plugin call.
				for (var schematicsZ = 0; schematicsZ < width; schematicsZ += 16) {
					
					if (isSchematicInstallationCanceled) {
						break;
					}
					
					for (var schematicsX = 0; schematicsX < length; schematicsX += 16) {
						
						if (isSchematicInstallationCanceled) {
							break;
						}
						
						for (var schematicsY = 0; schematicsY < height; schematicsY += 16) {
							
							if (isSchematicInstallationCanceled) {
								break;
							}

							// The progress fraction is based on the section's start corner. With
							// all three sizes at 32, the section at schematicsZ 16 gives
							// 16*32*32/32768 = 0.5, shown as 50%.
							percentage2 = ((float)(schematicsZ * length * height) + (float)(schematicsX * height) + schematicsY) / totalBlocks;
							fillImage.fillAmount = percentage2;
							fillText.text = string.Empty + (int)(percentage2 * 100f) + "%";

							// Yielding once per section lets the progress bar redraw and lets a
							// cancellation set elsewhere stop the loops.
							yield return new WaitForSeconds (0.001f);

							// Holds one section: index 0 is set to 0, and the 4096 block ids fill
							// indices 1 to 4096 with y changing fastest, then x, then z.
							int[] tempInt = new int[10241];
							int sectionIter = 1;

							for (var z = schematicsX; z < schematicsX + 16; z++) {
								if (isSchematicInstallationCanceled) {
									break;
								}
								for (var x = schematicsZ; x < schematicsZ + 16; x++) {
									if (isSchematicInstallationCanceled) {
										break;
									}
									for (var y = schematicsY; y < schematicsY + 16; y++) {
										if (isSchematicInstallationCanceled) {
											break;
										}

										// Offset into the schematic's block array in y-major
										// order, (y*length + z)*width + x, shifted by the block
										// data start.
										var tempi = y * width * length + x + z * width + posBlocksStart;

										// Positions past the schematic's edge in a partial section
										// are filled with 0, so a 20-wide schematic pads its
										// second column of sections with zeros.
										if (x < width && z < length && y < height) {
											tempInt [sectionIter] = schematicBytes [tempi];
										} else {
											tempInt [sectionIter] = 0;
										}

										sectionIter++;
									}
								}
							}

							// The remaining ranges are filled with fixed values: zeros from 4097,
							// 255 from 6145, and zeros again from 8193 to the end.
							tempInt [0] = 0;

							// block id leri array initialization yapip doldurduktan sonra, meta ve light ve biome, tag leri de initilize edecez ve fillingArray lere dolduracagiz....
							for (var k = 4097; k < 6144; k++)
								tempInt [k] = 0;
							for (var k = 6145; k < 8192; k++)
								tempInt [k] = 255;
							for (var k = 8193; k < 10241; k++)
								tempInt [k] = 0;


							Debug.LogError ( " //==>inside buttonMceditorMapSubmit(){ ..., just befor bir tane map secmelisin !!!!!!" );

							// Writes the section into the backup world's db, offset from the
							// chosen chunk by the section's index along each axis.
							CRBinding.leveldbIosPlugin(backupDirectoryPath+"/db", tempInt, chunkX + schematicsX/16, chunkZ + schematicsZ/16, chunkY + schematicsY/16);

							GC.Collect ();
						}
					}
				}
			} else {
				Debug.Log ( " //==>inside buttonMceditorMapSubmit(){ ..., bir tane map secmelisin !!!!!!" );
			}

			// Reached both after the block writes and when no world was chosen. It calls
			// schematicInstallFinished(false) and sets the cancel flag, which ends the while loop.
			schematicInstallFinished (false);
			isSchematicInstallationCanceled = true;
			yield return null;
		}
	}
}
