/*
 * Sends a postprocessor request to the public API as one JSON command. SendRequest builds the body
 * from the inherited request fields plus a plain-text description of every machine in MachineList,
 * posts it, and shuts the application down once any non-empty answer arrives. MachineList and each
 * machine's parameter list must be non-null before sending.
 */
using Newtonsoft.Json.Linq;
using ObmeMex.Model.Presenters.EnumPresenters;
using System.Collections.Generic;
using ObmeMex.Utils;
using System;

namespace ObmeMex.Model
{
	public class PostprocessorRequest : Request
	{
		public List<Machine> MachineList { get; set; }

		public void SendRequest()
		{
			string postprocessorRequestContent = GetPostprocessorRequestContent();

			string answer = RequestSender.DoPost(PublicConstants.URL_API_PUBLIC, postprocessorRequestContent);
			// Only an empty answer counts as failure; the answer's content is not parsed, so any
			// non-empty reply leads to shutdown.
			if (answer.Length == 0)
			{
				throw new Exception(ObmeMexLocalization.Properties.Strings.MsgConnectionError);
			}
			else
			{
				App.ShutDown(false);
			}
		}

		private string GetPostprocessorRequestContent()
		{
			// The body has the shape {"cmd": ..., "value": {...}}, the same envelope
			// SupportRequest uses with a different command.
			var jsonRootObj = new JObject
			{
				{ "cmd",  "SendPostprocessorRequestPublic"},
			};

			var jsonObj = new JObject
			{
				{ "apikey",  PublicConstants.APIKEY_POSTPROCESSOR_REQUEST },
				{ "licId",  this.LicId },
				{ "replyTo",  this.Email },
				{ "appName", this.AppName},
				{ "appVersion", this.AppVersion},
				{ "distribId",  this.DistribId},
				{ "revision", this.Revision},
				{ "taskText",  GetTaskText()},
			};
			jsonRootObj.Add("value", jsonObj);
			return jsonRootObj.ToString();
		}

		/// <summary>
		/// For two machines the text reads "1. Тип станка: ..." with its lines, then a CRLF and "2.
		/// Тип станка: ..."; each parameter sits on its own line indented four spaces under
		/// "Параметры:".
		/// </summary>
		private String GetTaskText()
		{
			string taskText = "";
			string newLine = "\r\n";
			foreach (Machine m in this.MachineList)
			{
				int machineIndex = MachineList.IndexOf(m) + 1;

				//Формирование списка параметров
				string paramList = "";
				foreach (Machine.MachineParameter parameter in m.MachineParameterList)
				{
					paramList += newLine + "    " + parameter.ToString();
				}
				string currentMachineText = machineIndex + ". Тип станка: " +
						new MachineTypePresenter(m.MType).ToString() + newLine +
						"Наименование: " + m.MachineName + newLine +
						"Стойка ЧПУ: " + m.CncName + newLine +
						"Комментарий: " + m.Comment + newLine +
						"Параметры: " + paramList;

				// The first machine replaces the empty text so the result starts without a leading
				// line break.
				if (machineIndex == 1)
				{
					//если первый
					taskText = currentMachineText;
				}
				else
				{
					taskText += newLine + currentMachineText;
				}
			}
			return taskText;
		}
	}
}
